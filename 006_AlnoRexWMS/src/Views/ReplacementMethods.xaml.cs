/*
 * Loads replacement methods and the active custom variables through RestRequests, shows the
 * methods in an editable grid, validates and saves them, and opens an editor window for one row's
 * method text. Set fills dsMethods, which the grid edits in place, and rebuilds customVars.
 * SaveButtonClick checks every row, sends the whole DataSet and calls Set again only after a
 * result of 1. SelectMethodClick joins a fixed variable list with customVars, so saving and
 * editing both rely on Set having loaded the shared fields first.
 */
using DevExpress.Xpf.Core;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for ReplacementMethods.xaml
    /// </summary>
    public partial class ReplacementMethods
    {

        /// <summary>
        /// Assigned in Set and used by SaveButtonClick, so a save before Set has run fails in the
        /// inner catch.
        /// </summary>
        RestRequests request;
        /// <summary>
        /// Table 0 is the grid's ItemsSource, so grid edits change these rows directly, and those
        /// rows are what gets checked and saved.
        /// </summary>
        DataSet dsMethods;
        MainWindow parentWindow;
        /// <summary>
        /// Rebuilt on every Set, so a refresh drops custom variables that are no longer active.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<Model> customVars;
        DataSet dsCustomVars;
        /// <summary>
        /// DataContext is set before InitializeComponent so XAML bindings resolve against this
        /// page; Set is async void, so the constructor returns before any data arrives.
        /// </summary>
        public ReplacementMethods(MainWindow parentWindow)
        {
            this.parentWindow = parentWindow;
            this.DataContext = this;
            InitializeComponent();
            Set();
        }

        /// <summary>
        /// Runs as async void, so callers cannot await it; every failure, including an empty Galaxy
        /// table that makes Rows[0] throw, ends in the catch below.
        /// </summary>
        public async void Set()
        {
            try
            {

                DataTable dtGlx = Settings.ReadXml.Galaxy;
                DataRow drGlx = dtGlx.Rows[0];
                customVars = new System.Collections.ObjectModel.ObservableCollection<Model>();
                request = new RestRequests();
                dsMethods = new DataSet();

                // The first argument is the column list and the second is the source text, which
                // for custom variables carries its own filter.
                dsMethods = await request.FillMobileCombobox("ID,CODE,DESCRIPTION,NOTES,METHOD,ACTIVE", "ReplacementMethods");
                // Codes are prefixed with '@' in the query so they share the format of the fixed
                // IDs, such as "@Balance", listed in SelectMethodClick.
                dsCustomVars = await request.FillMobileCombobox("'@'+CODE as CODE,DESCRIPTION", "ReplacementCustomVar where active=1");
                foreach (DataRow row in dsCustomVars.Tables[0].Rows) 
                {
                    customVars.Add(new Model() { ID = row["CODE"].ToString(), Description = row["Description"].ToString() });
                }
                // The source is assigned only after both loads succeed, so a failed refresh leaves
                // the grid showing its previous table.
                gcMethods.ItemsSource = dsMethods.Tables[0];
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeReplacementMethods", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }


        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            // A new DataSet replaces the old one, so any unsaved grid edits are discarded.
            Set();
        }


        /// <summary>
        /// Checks run row by row, and the first row missing CODE, DESCRIPTION or METHOD (tested in
        /// that order) stops the loop, so only one message is shown. For example, if row 1 is
        /// complete and row 2 has no DESCRIPTION, only the description message appears and nothing
        /// is sent.
        /// </summary>
        private async void SaveButtonClick(object sender, RoutedEventArgs e)
        {
            try
            {
                string message = string.Empty;
                int result = 0;
                using (new WaitCursor())
                {
                    try
                    {
                        foreach (DataRow r in dsMethods.Tables[0].Rows)
                        {
                            if (string.IsNullOrEmpty(r["CODE"].ToString()))
                            {
                                message += "Δηλώστε Κωδικό σε όλες τις μεθόδους!";
                                break;
                            }
                            if (string.IsNullOrEmpty(r["DESCRIPTION"].ToString()))
                            {
                                message += "Δηλώστε Περιγραφή σε όλες τις μεθόδους!";
                                break;
                            }
                            if (string.IsNullOrEmpty(r["METHOD"].ToString()))
                            {
                                message += "Δηλώστε Μέθοδο σε όλες τις γραμμές!";
                                break;
                            }
                        }
                        if (string.IsNullOrEmpty(message))
                        {
                            // The whole DataSet is sent; only 1 counts as success, and any other
                            // value shows the failure box.
                            result = await request.SaveReplacementMethods(dsMethods);
                            if (result == 1)
                            {
                                DXMessageBox.Show("Οι μέθοδοι αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                            }
                            else

                                DXMessageBox.Show("Οι μέθοδοι δεν αποθηκέυτηκαν", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                        else
                            DXMessageBox.Show(message, "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex);
                        DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                    }

                    finally
                    {
                        // Reloading only after success keeps a failed save's edits in the grid.
                        // Set is not awaited, so the wait cursor clears before the reload
                        // finishes.
                        if(result == 1)
                            Set();
                    }

                }
            }
            catch (Exception ex)
            {
                // Only failures outside the inner try reach here, and only these are logged
                // through SetError.
                SetError.NewError("SaveButton_Click", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void GrvMethodRows_InitNewRow(object sender, DevExpress.Xpf.Grid.InitNewRowEventArgs e)
        {
            // Each new row starts with ACTIVE set to true.
            gcMethods.SetCellValue(e.RowHandle, "ACTIVE", true);
        }

        /// <summary>
        /// Ctrl+Delete removes selected rows, but only those with an empty ID, which are rows not
        /// yet saved; rows that already have an ID stay.
        /// </summary>
        private void GrvMethodRows_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                {
                    if (Keyboard.IsKeyDown(Key.Delete))
                    {
                        // If the sender is not a TableView, view is null and the resulting
                        // exception is shown by the catch.
                        DevExpress.Xpf.Grid.TableView view = sender as DevExpress.Xpf.Grid.TableView;
                        if (view.Grid.SelectedItems.Count > 0)
                        {
                            List<int> list = new List<int>(view.Grid.GetSelectedRowHandles());
                            // Handles are deleted from highest to lowest so a removal does not
                            // shift the handles still to be removed. For example, with 2 and 5
                            // selected, 5 goes first, then 2.
                            var sortedList = from i in list
                                             orderby i descending
                                             select i;
                            // Begin/EndDataUpdate wrap the deletions so the grid updates once for
                            // the whole batch.
                            view.Grid.BeginDataUpdate();
                            foreach (int item in sortedList)
                            {
                                if (string.IsNullOrEmpty(view.Grid.GetCellValue(item, "ID")?.ToString()))
                                    view.DeleteRow(item);
                            }
                            view.Grid.EndDataUpdate();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void SelectMethodClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // With no selection, rowView is null and reading Row throws into the catch, which
                // logs the error and shows it.
                DataRowView rowView = gcMethods.SelectedItem as DataRowView;
                DataRow row = rowView.Row;
                if(row != null)
                {
                    // The fixed variables come first, then customVars is appended, and the
                    // combined list is sorted by Description for display.
                    List<Model> variables = new List<Model>();
                    variables.Add(new Model() { ID = "@SafetyStock", Description = "Απόθεμα Ασφαλείας" });
                    variables.Add(new Model() { ID = "@TotalBalance", Description = "Συνολικό Απόθεμα" });
                    variables.Add(new Model() { ID = "@Balance", Description = "Απόθεμα Αποθήκης" });
                    variables.Add(new Model() { ID = "@STOID", Description = "ID Είδους" });
                    variables.Add(new Model() { ID = "@ReplacementLevel", Description = "Επίπεδο Ασφαλείας" });
                    variables.Add(new Model() { ID = "@MAXQuantSales", Description = "Μεγ.Ποσότητα Παραγγελίας" });
                    variables.Add(new Model() { ID = "@TotalSales", Description = "Συνολικές Πωλήσεις" });
                    variables.Add(new Model() { ID = "@AVGQuantSales", Description = "Μ.Ο. Ημερήσιων Πωλήσεων" });
                    variables.Add(new Model() { ID = "@SuggestedSafeBlnc", Description = "Προτεινόμενο Απόθεμα Ασφαλείας" });
                    variables.Add(new Model() { ID = "@Deserved", Description = "Δεσμευμένα" });
                    variables.Add(new Model() { ID = "@Expected", Description = "Αναμενόμενα" });
                    variables.Add(new Model() { ID = "@DaysDelivery", Description = "Ημέρες Παράδοσης" });
                    variables.Add(new Model() { ID = "@DaysReplacement", Description = "Ημέρες Αναπλήρωσης" });
                    variables.Add(new Model() { ID = "@DaysSufficiency", Description = "Ημέρες Επάρκειας" });
                    foreach(Model c in customVars)
                    {
                        variables.Add(c);
                    }
                    // The window receives the current method text and the DataRow itself, not a
                    // copy of its values. ShowDialog blocks until the window closes.
                    var window = new Windows.EditReplMethodWindow(row["Method"].ToString(),variables.OrderBy(x=>x.Description).ToList(),row,this);
                    window.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("SelectMethodClick", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
