/*
 * Builds a replacement-settings screen and saves it back. Set loads active WDOT records, fixed
 * weekday and holiday lists, the MBDevGenSettings name/value rows and the ReplacementCustomVar
 * table. It uses the settings rows to preselect five multi-select combos and binds the variables
 * table to a grid. SaveButton_Click writes the combo selections back as five Name/Value1 rows,
 * then checks and saves the grid's table, and reloads through Set only when both saves' results
 * add up to 2. Set must have run before a save, because it assigns the request object and the
 * grid's table that the save uses.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Models;
using AlnoRexWMS.Windows;



namespace AlnoRexWMS.Views
{
    public partial class ReplacementSettings : UserControl
    {
        /// <summary>
        /// Assigned in Set and reused by SaveButton_Click for both save calls.
        /// </summary>
        private RestRequests request;
        DataSet dsWDot;
        DataSet dsSettings;
        /// <summary>
        /// Holds the table bound to gcCustomVar, so grid edits, additions and deletions land here
        /// and the save sends this same DataSet.
        /// </summary>
        DataSet dsCustomVar;
        private ObservableCollection<Model> _AllTypes;
        private ObservableCollection<Model> _Days;
        private ObservableCollection<Model> _Daysoff;

        public ReplacementSettings()
        {
            InitializeComponent();
            // Pointing DataContext at the control itself lets XAML bind to AllTypes, Days and
            // Daysoff.
            DataContext = this;
            // Set is async void and not awaited, so the control appears before its data arrives;
            // Set catches its own exceptions.
            Set();
        }

        public ObservableCollection<Model> AllTypes
        {
            get { return _AllTypes; }
            set { _AllTypes = value; }
        }

        public ObservableCollection<Model> Days
        {
            get { return _Days; }
            set { _Days = value; }
        }

        public ObservableCollection<Model> Daysoff
        {
            get { return _Daysoff; }
            set { _Daysoff = value; }
        }

        /// <summary>
        /// Runs from the constructor, from the Refresh button and after a successful save. Each run
        /// rebuilds every list and rebinds every control, so any unsaved combo or grid edits are
        /// discarded.
        /// </summary>
        public async void Set()
        {
            try
            {
                request = new RestRequests();                                

                // New collections on every call keep repeated refreshes from adding the same
                // entries twice.
                AllTypes = new ObservableCollection<Model>();
                Days = new ObservableCollection<Model>();                
                Daysoff = new ObservableCollection<Model>();                

                // The wait cursor stays up across all the awaited queries below until the block
                // ends.
                using (new WaitCursor())
                {
                    // The first argument is the column list and the second the table with its
                    // filter; Description is built in SQL as CODE, " - ", NOTES.
                    dsWDot = await request.FillMobileCombobox("ID, CODE +' - '+ NOTES Description,Type", "WDOT where active=1");
                    foreach (DataRow row in dsWDot.Tables[0].Rows)
                    {
                        AllTypes.Add(new Model { ID = row["ID"].ToString(), Description = row["Description"].ToString()});
                    }
                    // The short codes are the stored values and the Greek names are what the user
                    // sees, so saved WorkingDays values look like "M,Tu".
                    Days.Add(new Model { ID = "M", Description = "Δευτέρα" });
                    Days.Add(new Model { ID = "Tu", Description = "Τρίτη" });
                    Days.Add(new Model { ID = "W", Description = "Τετάρτη" });
                    Days.Add(new Model { ID = "Th", Description = "Πέμπτη" });
                    Days.Add(new Model { ID = "F", Description = "Παρασκευή" });
                    Days.Add(new Model { ID = "Sa", Description = "Σαββατό" });
                    Days.Add(new Model { ID = "Su", Description = "Κυριακή" });
                    // Holidays use the same text as ID and Description, so the stored DaysOff
                    // value is the list of names itself.
                    Daysoff.Add(new Model { ID = "Πρωτοχρονιά", Description = "Πρωτοχρονιά" });
                    Daysoff.Add(new Model { ID = "Φώτα", Description = "Φώτα" });
                    Daysoff.Add(new Model { ID = "Καθαρά Δευτέρα", Description = "Καθαρά Δευτέρα" });
                    Daysoff.Add(new Model { ID = "25η Μαρτίου", Description = "25η Μαρτίου" });
                    Daysoff.Add(new Model { ID = "Πρωτομαγιά", Description = "Πρωτομαγιά" });
                    Daysoff.Add(new Model { ID = "Μ.Παρασκευή", Description = "Μ.Παρασκευή" });
                    Daysoff.Add(new Model { ID = "Μ.Σάββατο", Description = "Μ.Σάββατο" });
                    Daysoff.Add(new Model { ID = "Πάσχα", Description = "Πάσχα" });
                    Daysoff.Add(new Model { ID = "Δεύτερη Μέρα Πάσχα", Description = "Δεύτερη Μέρα Πάσχα" });
                    Daysoff.Add(new Model { ID = "Αγ.Πνεύματος", Description = "Αγ.Πνεύματος" });
                    Daysoff.Add(new Model { ID = "Κοίμηση Θεοτόκου", Description = "Κοίμηση Θεοτόκου" });
                    Daysoff.Add(new Model { ID = "28η Οκτωβρίου", Description = "28η Οκτωβρίου" });
                    Daysoff.Add(new Model { ID = "Χριστούγεννα", Description = "Χριστούγεννα" });
                    Daysoff.Add(new Model { ID = "Δεύτερη Μέρα Χριστουγέννων", Description = "Δεύτερη Μέρα Χριστουγέννων" });
                    // Fallbacks used when the WorkingDays or DaysOff setting is missing or empty.
                    // Each entry must match an ID above exactly, or it selects nothing.
                    string DefaultDays = "M,Tu,W,Th,F";
                    string DefaultDaysOff = "Πρωτοχρονιά,Φώτα,Καθαρά Δευτέρα,25η Μαρτίου,Πρωτομαγιά,Μ.Παρασκευή,Μ.Σάββατο,Πάσχα,Δεύτερη Μέρα Πάσχα,Αγ.Πνεύματος,Κοίμηση Θεοτόκου,28η Οκτωβρίου,Χριστούγεννα,Δεύτερη Μέρα Χριστουγέννων";


                    // Read as Name/Value1 pairs; the lookups below pick rows by Name.
                    dsSettings = await request.FillMobileCombobox("Name,Value1,Notes", "MBDevGenSettings");                    

                    // All three type combos share the one AllTypes collection, so they offer the
                    // same WDOT entries.
                    cbReplacementOrdersDotTypes.ItemsSource = AllTypes;
                    cbReplacementOrdersDotTypes.DisplayMember = "Description";
                    cbReplacementOrdersDotTypes.ValueMember = "ID";
                    cbReplacementExpectedDotTypes.ItemsSource = AllTypes;
                    cbReplacementExpectedDotTypes.DisplayMember = "Description";
                    cbReplacementExpectedDotTypes.ValueMember = "ID";
                    cbReplacementDeservedDotTypes.ItemsSource = AllTypes;
                    cbReplacementDeservedDotTypes.DisplayMember = "Description";
                    cbReplacementDeservedDotTypes.ValueMember = "ID";
                    cbDays.ItemsSource = Days;
                    cbDays.DisplayMember = "Description";
                    cbDays.ValueMember = "ID";
                    cbDaysOff.ItemsSource = Daysoff;
                    cbDaysOff.DisplayMember = "Description";
                    cbDaysOff.ValueMember = "ID";

                    // Takes Value1 of the first row named ReplacementOrdersDotTypes and splits it
                    // on commas into the selected IDs. For example "3,7" selects the entries with
                    // ID 3 and 7. A missing row or empty value gives null, meaning nothing
                    // selected. The query runs twice, once for the test and once for the value.
                    cbReplacementOrdersDotTypes.EditValue = String.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "ReplacementOrdersDotTypes").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "ReplacementOrdersDotTypes").Select(r => r.Field<string>("Value1")).FirstOrDefault().Split(',');
                    cbReplacementExpectedDotTypes.EditValue = String.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "ReplacementExpectedDotTypes").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "ReplacementExpectedDotTypes").Select(r => r.Field<string>("Value1")).FirstOrDefault().Split(',');
                    cbReplacementDeservedDotTypes.EditValue = String.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "ReplacementDeservedDotTypes").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "ReplacementDeservedDotTypes").Select(r => r.Field<string>("Value1")).FirstOrDefault().Split(',');
                    // Unlike the type combos, an empty or missing WorkingDays falls back to
                    // DefaultDays, so all five weekdays M to F come up selected.
                    cbDays.EditValue = String.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WorkingDays").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? DefaultDays.Split(',') : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WorkingDays").Select(r => r.Field<string>("Value1")).FirstOrDefault().Split(',');
                    // Same fallback for holidays: with no DaysOff value, every holiday in the list
                    // starts selected.
                    cbDaysOff.EditValue = String.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "DaysOff").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? DefaultDaysOff.Split(',') : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "DaysOff").Select(r => r.Field<string>("Value1")).FirstOrDefault().Split(',');

                    dsCustomVar = new DataSet();
                    // The empty DataSet created just above is replaced by the awaited result.
                    dsCustomVar = await request.FillMobileCombobox("ID,CODE,DESCRIPTION,NOTES,METHOD,ACTIVE,isSystem", "ReplacementCustomVar");                                        
                    // Binding straight to the DataTable lets grid edits write into dsCustomVar, so
                    // no copy step is needed before saving.
                    gcCustomVar.ItemsSource = dsCustomVar.Tables[0];
                }
            }
            catch (Exception ex)
            {
                // Logged under the tag InitializeWMSInvoiceSettings with the full exception text,
                // then shown to the user.
                SetError.NewError("InitializeWMSInvoiceSettings", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }            
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            // Reloads from the server, which throws away unsaved selections and grid changes.
            Set();
        }

        /// <summary>
        /// Saves in two steps: first the five combo settings, then the custom variable table if
        /// every row passes the checks. Both results are added up and only a total of 2 counts as
        /// success.
        /// </summary>
        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            using (new WaitCursor())
            {
                try
                {
                    // Each inner block adds one Name/Value1 row. The Name strings must match the
                    // ones Set looks up, or the saved value is never read back.
                    DataSet ds = new DataSet();
                    DataTable dt;
                    {
                        dt = new DataTable();
                        dt.Columns.Add("Name");
                        dt.Columns.Add("Value1");
                        {
                            DataRow dtr = dt.NewRow();
                            dtr["Name"] = "ReplacementOrdersDotTypes";
                            {
                                string value = "";
                                // Joins the selected IDs with commas and trims the trailing one.
                                // For example, IDs 3 and 7 give "3,," trimmed to "3,7"; no
                                // selection gives "".
                                foreach (Model item in cbReplacementOrdersDotTypes.SelectedItems)
                                {
                                    value += item.ID + ",";
                                }
                                // The guard skips the trim when nothing was selected, so an empty
                                // selection is saved as an empty string.
                                if (!string.IsNullOrEmpty(value)) value = value.Remove(value.Length - 1);
                                dtr["Value1"] = value;
                            }
                            dt.Rows.Add(dtr);
                        }                        
                        {
                            DataRow dtr = dt.NewRow();
                            dtr["Name"] = "ReplacementExpectedDotTypes";
                            {
                                string value = "";
                                foreach (Model item in cbReplacementExpectedDotTypes.SelectedItems)
                                {
                                    value += item.ID + ",";
                                }
                                if (!string.IsNullOrEmpty(value)) value = value.Remove(value.Length - 1);
                                dtr["Value1"] = value;
                            }
                            dt.Rows.Add(dtr);
                        }                        
                        {
                            DataRow dtr = dt.NewRow();
                            dtr["Name"] = "ReplacementDeservedDotTypes";
                            {
                                string value = "";
                                foreach (Model item in cbReplacementDeservedDotTypes.SelectedItems)
                                {
                                    value += item.ID + ",";
                                }
                                if (!string.IsNullOrEmpty(value)) value = value.Remove(value.Length - 1);
                                dtr["Value1"] = value;
                            }
                            dt.Rows.Add(dtr);
                        }                        
                        {
                            DataRow dtr = dt.NewRow();
                            // Saving no working days stores "", which Set turns back into the
                            // DefaultDays selection on the next load.
                            dtr["Name"] = "WorkingDays";
                            {
                                string value = "";
                                foreach (Model item in cbDays.SelectedItems)
                                {
                                    value += item.ID + ",";
                                }
                                if (!string.IsNullOrEmpty(value)) value = value.Remove(value.Length - 1);
                                dtr["Value1"] = value;
                            }
                            dt.Rows.Add(dtr);
                        }                        
                        {
                            // Likewise an empty DaysOff selection is saved as "" and reloads as
                            // all holidays selected.
                            DataRow dtr = dt.NewRow();
                            dtr["Name"] = "DaysOff";
                            {
                                string value = "";
                                foreach (Model item in cbDaysOff.SelectedItems)
                                {
                                    value += item.ID + ",";
                                }
                                if (!string.IsNullOrEmpty(value)) value = value.Remove(value.Length - 1);
                                dtr["Value1"] = value;
                            }
                            dt.Rows.Add(dtr);
                        }

                        ds.Tables.Add(dt);
                        
                        // The settings are saved before the variable rows are checked, so they
                        // persist even if the checks below fail.
                        int result = await request.SaveMBSettings(ds);
                        try
                        {
                            string message = string.Empty;
                            // The check stops at the first row missing CODE, DESCRIPTION or METHOD
                            // and reports only that one message.
                            foreach (DataRow row in dsCustomVar.Tables[0].Rows)
                            {
                                if (String.IsNullOrEmpty(row["CODE"].ToString()))
                                {
                                    message += "Δηλώστε Κωδικό σε όλες τις μεταβλητές!";
                                    break;
                                }

                                if (String.IsNullOrEmpty(row["DESCRIPTION"].ToString()))
                                {
                                    message += "Δηλώστε Περιγραφή σε όλες τις μεταβλητές!";
                                    break;
                                }

                                if (String.IsNullOrEmpty(row["METHOD"].ToString()))
                                {
                                    message += "Δηλώστε Μέθοδο σε όλες τις μεταβλητές!";
                                    break;
                                }
                            }

                            // When a check fails, the second save is skipped and result keeps only
                            // the value from SaveMBSettings.
                            if (String.IsNullOrEmpty(message))                            
                                result += await request.SaveReplacementCustomVar(dsCustomVar);                            
                            else DXMessageBox.Show(message, "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                        catch (Exception lb) 
                        {
                            // An error here is shown but not rethrown, so execution still reaches
                            // the result check below.
                            var ex = lb; 
                            Console.WriteLine(ex);
                            DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Hand);
                        }

                        // The total reaches 2 only when both save calls ran and their results add
                        // up to 2; success then reloads everything through Set.
                        if (result == 2)
                        {
                            DXMessageBox.Show("Οι ρυθμίσεις αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            Set();
                        }
                        else
                            DXMessageBox.Show("Οι ρυθμίσεις δεν αποθηκέυτηκαν", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                catch (Exception lb) 
                { 
                    // Catches failures from building the rows or from SaveMBSettings, and shows
                    // the message.
                    var ex = lb; 
                    Console.WriteLine(ex);
                    DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Hand); 
                }
            }
                            
        }

        /// <summary>
        /// New grid rows start active and non-system, so grvRows_ShowingEditor still lets the user
        /// edit their ACTIVE cell.
        /// </summary>
        private void GrvMethodRows_InitNewRow(object sender, InitNewRowEventArgs e)
        {
            gcCustomVar.SetCellValue(e.RowHandle, "ACTIVE", true);
            gcCustomVar.SetCellValue(e.RowHandle, "isSystem", false);
        }

        /// <summary>
        /// Ctrl+Delete removes selected grid rows, but only rows whose ID is empty.
        /// </summary>
        private void GrvMethodRows_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // The Control modifier and the Delete key are read from the keyboard's current
                // state, not from the event arguments.
                if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                {
                    if (Keyboard.IsKeyDown(Key.Delete))
                    {
                        var view = sender as TableView;
                        if (view.Grid.SelectedItems.Count != 0)
                        {

                            // Handles are sorted highest first so that deleting a row does not
                            // shift the handles of rows still waiting to be processed.
                            List<int> ls = new List<int>(view.Grid.GetSelectedRowHandles());
                            var sortHandles = ls.OrderByDescending(i => i);
                            // Wrapping the deletions in BeginDataUpdate and EndDataUpdate makes
                            // the grid refresh once instead of after each removed row.
                            view.Grid.BeginDataUpdate();
                            foreach (var item in sortHandles)
                            {
                                // Rows that already carry an ID are skipped; only rows with no ID
                                // yet are removed.
                                if (String.IsNullOrEmpty(Convert.ToString(view.Grid.GetCellValue(item, "ID"))))
                                {
                                    view.DeleteRow(item);
                                }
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

        /// <summary>
        /// Opens EditReplMethodWindow as a modal dialog for the selected variable row. It passes
        /// the row's Method text, the formula variable list, the DataRow itself and this control.
        /// </summary>
        private void SelectMethodClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var row = (gcCustomVar.SelectedItem as DataRowView).Row;
                if (row != null)
                {
                    ObservableCollection<Model> variables = new ObservableCollection<Model>();
                    // The IDs with an @ prefix are the variable tokens and the Greek descriptions
                    // are their display names.
                    variables.Add(new Model { ID = "@Balance", Description = "Απόθεμα Αποθήκης" });
                    variables.Add(new Model { ID = "@TotalBalance", Description = "Συνολικό Απόθεμα" });
                    variables.Add(new Model { ID = "@STOID", Description = "ID Είδους" });
                    variables.Add(new Model { ID = "@SafetyStock", Description = "Απόθεμα Ασφαλείας" });
                    variables.Add(new Model { ID = "@ReplacementLevel", Description = "Επίπεδο Ασφαλείας" });
                    variables.Add(new Model { ID = "@MAXQuantSales", Description = "Μεγ.Ποσότητα Παραγγελίας" });
                    variables.Add(new Model { ID = "@TotalSales", Description = "Συνολικές Πωλήσεις" });
                    variables.Add(new Model { ID = "@AVGQuantSales", Description = "Μ.Ο. Ημερήσιων Πωλήσεων" });
                    variables.Add(new Model { ID = "@SuggestedSafeBlnc", Description = "Προτεινόμενο Απόθεμα Ασφαλείας" });
                    variables.Add(new Model { ID = "@Deserved", Description = "Δεσμευμένα" });
                    variables.Add(new Model { ID = "@Expected", Description = "Αναμενόμενα" });
                    variables.Add(new Model { ID = "@DaysDelivery", Description = "Ημέρες Παράδοσης" });
                    variables.Add(new Model { ID = "@DaysReplacement", Description = "Ημέρες Αναπλήρωσης" });
                    variables.Add(new Model { ID = "@DaysSufficiency", Description = "Ημέρες Επάρκειας" });

                    // The list is sorted by Description before it is passed, so the window
                    // receives it in alphabetical order of the display names. ShowDialog blocks
                    // here until the window closes.
                    EditReplMethodWindow window = new EditReplMethodWindow(row["Method"].ToString(), variables.OrderBy(x => x.Description).ToList(), row, this);
                    window.ShowDialog();

                }
            }
            catch (Exception ex)
            {
                // Errors are logged under the SelectMethodClick tag and then shown to the user.
                SetError.NewError("SelectMethodClick", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Opens the combo's drop-down on any left click, not only on its button.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var w = sender as ComboBoxEdit;
            if (w != null) w.IsPopupOpen = true;
        }

        /// <summary>
        /// Stops the ACTIVE cell of system rows from being edited; other columns and non-system
        /// rows are unaffected.
        /// </summary>
        private void grvRows_ShowingEditor(object sender, ShowingEditorEventArgs e)
        {
            try
            {
                var Selected = gcCustomVar.SelectedItem as DataRowView;
                TableView view = (TableView)sender;
                if (view.FocusedColumn.FieldName == "ACTIVE")
                {
                    // isSystem is read from the grid's selected row as text and parsed. A value
                    // that is not "True" or "False", such as an empty DBNull, throws
                    // FormatException; the catch below only logs it, so the editor opens.
                    if (bool.Parse(Selected["isSystem"].ToString())) e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
            
        }
    }
}
