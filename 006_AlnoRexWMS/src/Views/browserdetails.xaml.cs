/*
 * Edits one saved query record (code, notes, view type, SQL text, active flag and the users it is
 * assigned to), runs its query into a grid and stores grid layouts per user. Set loads the user
 * and view-type lookups through FillMobileCombobox and, when ID is set, fills the editors from the
 * BRW row and its brwtouser rows; otherwise it preselects the logged-in user and ticks Active. The
 * two record-saving handlers send a DataSet holding the record row plus BRWID/USERNAME rows to
 * SaveBrowsers and adopt the returned value as ID. The layout handlers serialize the grid layout
 * and send BRWID/USERNAME/LAYOUT rows to SaveBrowsersLayout. Running the query requires a
 * non-empty ID, so a new record must be saved first.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Printing;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for BrowserDetails.xaml
    /// </summary>
    public partial class BrowserDetails : UserControl
    {
        /// <summary>
        /// Supplies currentUser.Username, used as the default assigned user, as the owner of saved
        /// layouts and as the key for looking up a layout.
        /// </summary>
        MainWindow parentWindow;
        RestRequests request;
        DataSet dsBrowserTypes;
        DataSet dsBrowser;
        DataSet dsUsers;
        /// <summary>
        /// Empty means a new record, sent to the server as a null ID; after a successful record
        /// save it is replaced with the server's return value, so later saves and runs target that
        /// record.
        /// </summary>
        string ID;
        string Program;
        public ObservableCollection<Model> BrowserTypes;
        public ObservableCollection<Model> Users;
        /// <summary>
        /// True only when the loaded BRW row has a parseable true isSystem value; such a record
        /// stays viewable and runnable but its save button is disabled.
        /// </summary>
        bool isSystem;
        // Program: that of the list that opens this screen (its view types are offered); WMS for 006's.
        public BrowserDetails(String ID, MainWindow mainWindow, string Program = "WMS")
        {
            parentWindow = mainWindow;
            this.ID = ID;
            this.Program = Program;
            this.InitializeComponent();
            // Bindings in the XAML resolve against the control itself. Set is async void, so the
            // constructor returns before the lookups arrive, and load errors are handled inside
            // Set.
            DataContext = this;
            this.Set();
        }
        /// <summary>
        /// Rebuilds every collection and DataSet on each call, so it also serves as the reload
        /// after a save; new collections are assigned as ItemsSource rather than cleared in place.
        /// </summary>
        public async void Set()
        {
            try
            {
                request = new RestRequests();
                dsBrowserTypes = new DataSet();
                dsUsers = new DataSet();
                isSystem = false;
                BrowserTypes = new ObservableCollection<Model>();
                Users = new ObservableCollection<Model>();
                using (new WaitCursor())
                {
                    // Only active view types of the given Program are offered. Their IDs are
                    // stored lowercased, and cbBRM matches EditValue against these strings, so a
                    // BRMID assigned later is compared against the lowercased form.
                    dsBrowserTypes = await request.FillMobileCombobox("ID,Code+ ' - ' +Notes as Description", "BRM where active=1 and Program='" + Program + "'");
                    foreach (DataRow row in dsBrowserTypes.Tables[0].Rows)
                    {
                        BrowserTypes.Add(new Model() { ID = row["ID"].ToString().ToLower(), Description = row["Description"].ToString() });
                    }

                    // Active users ordered by first name: the username is the value and the first
                    // name is the display text.
                    dsUsers = await request.FillMobileCombobox("UserName,FirstName", "mbuser where active=1 order by firstname");
                    foreach (DataRow row in dsUsers.Tables[0].Rows)
                    {
                        Users.Add(new Model() { ID = row["UserName"].ToString(), Description = row["FirstName"].ToString() });
                    }

                    // One Users collection feeds both user combos, so the Model instances added to
                    // cbUsers2.SelectedItems below are the same objects that the combo lists.
                    cbUsers.ItemsSource = Users;
                    cbUsers.DisplayMember = "Description";
                    cbUsers.ValueMember = "ID";

                    cbBRM.ItemsSource = BrowserTypes;
                    cbBRM.DisplayMember = "Description";
                    cbBRM.ValueMember = "ID";

                    cbUsers2.ItemsSource = Users;
                    cbUsers2.DisplayMember = "Description";
                    cbUsers2.ValueMember = "ID";

                    if (!String.IsNullOrEmpty(ID))
                    {
                        // Rows[0] is read without a row-count check; if no row matches the ID, the
                        // indexer throws and the catch block reports the error.
                        dsBrowser = await request.FillMobileCombobox("*", "BRW where ID=" + ID);
                        teCode.Text = dsBrowser.Tables[0].Rows[0]["CODE"].ToString();
                        teNotes.Text = dsBrowser.Tables[0].Rows[0]["NOTES"].ToString();
                        teQuery.Text = dsBrowser.Tables[0].Rows[0]["QUERY"].ToString();
                        // bool.Parse accepts only text such as "True" or "False" (any case); a
                        // null column gives an empty string and throws, which ends loading through
                        // the catch.
                        ceActive.IsChecked = bool.Parse(dsBrowser.Tables[0].Rows[0]["ACTIVE"].ToString());
                        cbBRM.EditValue = dsBrowser.Tables[0].Rows[0]["BRMID"].ToString();
                        // A null isSystem column becomes an empty string and maps to false instead
                        // of reaching bool.Parse.
                        isSystem = (!String.IsNullOrEmpty(dsBrowser.Tables[0].Rows[0]["isSystem"].ToString())) ? bool.Parse(dsBrowser.Tables[0].Rows[0]["isSystem"].ToString()) : false;
                        if (isSystem) saveButton.IsEnabled = false;

                        // Only active assignments are preselected. A username whose user is not in
                        // the active Users list finds no Model and is skipped.
                        DataSet dsbrwtouser = await request.FillMobileCombobox("Username", "brwtouser where active=1 and brwid=" + ID);
                        if (dsbrwtouser != null && dsbrwtouser.Tables.Count > 0)
                        {
                            foreach (DataRow user in dsbrwtouser.Tables[0].Rows)
                            {
                                Model tempuser = Users.Where(x => x.ID == user[0].ToString()).FirstOrDefault();
                                if (tempuser != null) cbUsers2.SelectedItems.Add(tempuser);
                            }
                        }                        
                    }
                    else
                    {
                        // For a new record the logged-in user is preselected and Active is ticked.
                        // If that user is not an active user, nothing is preselected.
                        Model currentUser = Users.Where(x => x.ID == parentWindow.currentUser.Username).FirstOrDefault();
                        if (currentUser != null) cbUsers2.SelectedItems.Add(currentUser);
                        ceActive.IsChecked = true;
                    }



                }
            }
            catch (Exception e)
            {
                // Load errors are recorded through SetError and also shown to the user, unlike the
                // button handlers, which only write to the console.
                SetError.NewError("InitializeBrowserDetails", e?.ToString() ?? "", e.Message);
                DXMessageBox.Show(e.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }

        /// <summary>
        /// Opens the drop-down on a left mouse press anywhere on the editor, not only on its
        /// button.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DevExpress.Xpf.Editors.ComboBoxEdit comboboxedit = sender as DevExpress.Xpf.Editors.ComboBoxEdit;
            if (comboboxedit != null) comboboxedit.IsPopupOpen = true;
        }

        private void Export_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // Print preview of the grid view, owned by the main window; exporting is reached
                // through the preview dialog.
                grvDetRows.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }

        /// <summary>
        /// Validation messages are collected into one text so the user sees every missing field at
        /// once. The DataSet is built regardless, but SaveBrowsers is called only when no message
        /// was produced.
        /// </summary>
        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            int result = 0;
            string message = String.Empty;

            using (new WaitCursor())
            {
                try
                {
                    DataSet ds = new DataSet();
                    DataTable dt = new DataTable();
                    dt.Columns.Add("ID");
                    dt.Columns.Add("CODE");
                    dt.Columns.Add("NOTES");
                    dt.Columns.Add("BRMID");
                    dt.Columns.Add("QUERY");
                    dt.Columns.Add("ACTIVE");

                    if (String.IsNullOrEmpty(teCode.Text))
                    {
                        message += "Δηλώστε Κωδικό!" + Environment.NewLine;
                    }
                    if (String.IsNullOrEmpty(teNotes.Text))
                    {
                        message += "Δηλώστε Περιγραφή!" + Environment.NewLine;
                    }
                    if (cbBRM.SelectedIndex == -1)
                    {
                        message += "Δηλώστε Τύπο Προβολής!" + Environment.NewLine;
                    }
                    if (String.IsNullOrEmpty(teQuery.Text))
                    {
                        message += "Δηλώστε Query!" + Environment.NewLine;
                    }

                    DataRow dtr = dt.NewRow();
                    // Empty editors and an empty ID are stored as null. For example, a new record
                    // with code "A1" produces a row with ID null and CODE "A1".
                    dtr["ID"] = (String.IsNullOrEmpty(ID)) ? null : ID;
                    dtr["CODE"] = (String.IsNullOrEmpty(teCode.Text)) ? null : teCode.Text;
                    dtr["NOTES"] = (String.IsNullOrEmpty(teNotes.Text)) ? null : teNotes.Text;
                    // EditValue is read only when an item is selected; otherwise BRMID is null and
                    // the missing-view-type message above blocks the save.
                    dtr["BRMID"] = (cbBRM.SelectedIndex == -1) ? null : cbBRM.EditValue.ToString();
                    dtr["QUERY"] = (String.IsNullOrEmpty(teQuery.Text)) ? null : teQuery.Text;
                    // An indeterminate (null) checkbox is saved as false.
                    dtr["ACTIVE"] = (ceActive.IsChecked == null) ? false : ceActive.IsChecked;
                    dt.Rows.Add(dtr);
                    ds.Tables.Add(dt);

                    DataTable dt2 = new DataTable();
                    dt2.Columns.Add("BRWID");
                    dt2.Columns.Add("USERNAME");
                    // A multi-select EditValue that is not a List<object> is treated the same as
                    // an empty selection.
                    var selectedUsers = cbUsers2.EditValue as List<object>;
                    // With no users selected, the current user is assigned alone, so the record is
                    // always sent with at least one user row.
                    if (selectedUsers == null || selectedUsers.Count == 0)
                    {
                        DataRow dtr2 = dt2.NewRow();
                        dtr2["BRWID"] = (String.IsNullOrEmpty(ID)) ? null : ID;
                        dtr2["USERNAME"] = parentWindow.currentUser.Username;
                        dt2.Rows.Add(dtr2);
                    }
                    if (selectedUsers != null)
                    {
                        foreach (var selectedUser in selectedUsers)
                        {
                            DataRow dtr2 = dt2.NewRow();
                            dtr2["BRWID"] = (String.IsNullOrEmpty(ID)) ? null : ID;
                            dtr2["USERNAME"] = selectedUser.ToString();
                            dt2.Rows.Add(dtr2);
                        }
                    }

                    ds.Tables.Add(dt2);

                    if (String.IsNullOrEmpty(message))
                    {
                        // Any nonzero result counts as success and becomes the new ID. For
                        // example, a new record returning 57 sets ID to "57", which enables Run
                        // and makes later saves update that record. The finally block reloads
                        // through Set only when the result is exactly 1.
                        result = await request.SaveBrowsers(ds);
                        if (result != 0)
                        {
                            DXMessageBox.Show("Η προβολή αποθηκεύτηκε επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                            ID = result.ToString();
                        }

                        else
                            DXMessageBox.Show("Η προβολή δεν αποθηκεύτηκε", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                        DXMessageBox.Show(message, "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Error);

                }
                catch (Exception ex)
                {
                    // Errors here are written to the console and shown to the user, but not passed
                    // to SetError.
                    Console.WriteLine(ex);
                    DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                finally { if (result == 1) Set(); }
            }
        }
        /// <summary>
        /// Runs the query text currently in the editor, not the saved version, but only once the
        /// record has an ID.
        /// </summary>
        private async void RunButton_Click(object sender, RoutedEventArgs e)
        {
            if (String.IsNullOrEmpty(ID))
                DXMessageBox.Show("Αποθηκεύστε πρώτα την προβολή και μετά το Layout!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
            else
            {
                string message = String.Empty;
                int result = 0;
                using (new WaitCursor())
                {
                    try
                    {
                        // The query text is wrapped in parentheses with alias a and passed as the
                        // source argument, where other calls pass a table name.
                        DataSet dsTemp = await request.FillMobileCombobox("*", "(" + teQuery.Text + ") a");
                        if (dsTemp != null)
                        {
                            // The grid is bound to the first returned table before the layout is
                            // applied, so the restored layout finds its columns.
                            gcDet.ItemsSource = dsTemp.Tables[0];
                            if (!String.IsNullOrEmpty(ID))
                            {
                                // The saved layout is looked up for this record and the current
                                // user. Quotes in the username are doubled so a name such as
                                // O'Neil stays inside the string literal.
                                DataSet dttemp = await request.FillMobileCombobox("*", "BRWLayout where brwid=" + ID + "and username='"+ (parentWindow.currentUser.Username ?? "").Replace("'", "''")+"'");
                                if (dttemp != null && dttemp.Tables.Count>0 && dttemp.Tables[0].Rows.Count>0)
                                {
                                    // The stored layout text is written into a memory stream. The
                                    // position must be reset to 0, or RestoreLayoutFromStream
                                    // would start reading at the end of the stream.
                                    MemoryStream stream = new MemoryStream();
                                    StreamWriter writer = new StreamWriter(stream);
                                    writer.Write(dttemp.Tables[0].Rows[0]["Layout"].ToString());
                                    writer.Flush();
                                    stream.Position = 0;
                                    gcDet.RestoreLayoutFromStream(stream);
                                    // Focuses the first visible column of row 0 after the restore.
                                    // If the layout hides every column, indexing VisibleColumns
                                    // throws and the catch reports it.
                                    DevExpress.Xpf.Grid.GridColumn column = grvDetRows.VisibleColumns[0];
                                    gcDet.View.FocusedRowHandle = 0;
                                    grvDetRows.FocusedColumn = column;

                                }
                                else
                                {
                                    // With no saved layout, any column whose header contains "ID"
                                    // is hidden and the remaining columns are best-fitted. The
                                    // match is case-sensitive, so "ItemID" is hidden while "Width"
                                    // stays visible.
                                    for (int i = 0; i < gcDet.Columns.Count; i++)
                                    {
                                        if (gcDet.Columns[i].HeaderCaption.ToString().Contains("ID")) gcDet.Columns[i].Visible = false;
                                    }
                                    grvDetRows.BestFitColumns();
                                }
                            }
                            
                        }
                        else
                        {
                            DXMessageBox.Show("Κάτι πήγε στραβά!", "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex);
                        DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    finally { }
                }
            }
        }

        /// <summary>
        /// Saves the grid's current layout as the current user's layout for this record. The result
        /// counts as success only when it is exactly 1, unlike the nonzero check for record saves.
        /// </summary>
        private async void SaveUserViewButton_Click(object sender, RoutedEventArgs e)
        {
            int result = 0;
            string message = String.Empty;
            MemoryStream str = new MemoryStream();
            // Layout is serialized before the wait cursor is shown. The stream is rewound so the
            // reader returns the whole layout text rather than nothing.
            gcDet.SaveLayoutToStream(str);
            str.Seek(0, SeekOrigin.Begin);
            StreamReader reader = new StreamReader(str);
            string text = reader.ReadToEnd();
            
            using (new WaitCursor())
            {
                try
                {
                    DataSet ds = new DataSet();
                    DataTable dt = new DataTable();
                    dt.Columns.Add("BRWID");
                    dt.Columns.Add("USERNAME");
                    dt.Columns.Add("LAYOUT");


                    DataRow dtr = dt.NewRow();
                    dtr["BRWID"] = (String.IsNullOrEmpty(ID)) ? null : ID;
                    dtr["USERNAME"] = parentWindow.currentUser.Username;
                    // An empty layout string is sent as null.
                    dtr["LAYOUT"] = (String.IsNullOrEmpty(text)) ? null : text;
                    dt.Rows.Add(dtr);

                    ds.Tables.Add(dt);

                    if (String.IsNullOrEmpty(message))
                    {
                        result = await request.SaveBrowsersLayout(ds);
                        if (result == 1)
                            DXMessageBox.Show("Η προβολή αποθηκεύτηκε επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                        else
                            DXMessageBox.Show("Η προβολή δεν αποθηκεύτηκε", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                        DXMessageBox.Show(message, "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Error);

                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                finally { if (result == 1) Set(); }
            }
        }

        /// <summary>
        /// Copies the current grid layout to the current user and to every user selected in
        /// cbUsers, all in one table, so the same layout text is repeated on each row.
        /// </summary>
        private async void AssignUserViewButton_Click(object sender, RoutedEventArgs e)
        {
            int result = 0;
            string message = String.Empty;
            MemoryStream str = new MemoryStream();
            gcDet.SaveLayoutToStream(str);
            str.Seek(0, SeekOrigin.Begin);
            StreamReader reader = new StreamReader(str);
            string text = reader.ReadToEnd();

            using (new WaitCursor())
            {
                try
                {
                    DataSet ds = new DataSet();
                    DataTable dt = new DataTable();
                    dt.Columns.Add("BRWID");
                    dt.Columns.Add("USERNAME");
                    dt.Columns.Add("LAYOUT");

                    DataRow dtr = dt.NewRow();
                    dtr["BRWID"] = (String.IsNullOrEmpty(ID)) ? null : ID;
                    dtr["USERNAME"] = parentWindow.currentUser.Username;
                    dtr["LAYOUT"] = (String.IsNullOrEmpty(text)) ? null : text;
                    dt.Rows.Add(dtr);

                    // If the current user is also selected, the table holds two rows for that
                    // user.
                    var selectedUsers = cbUsers.EditValue as List<object>;
                    // With no users selected, nothing is sent and no message appears, not even for
                    // the current user's own layout row built above.
                    if (selectedUsers != null && selectedUsers.Count != 0)
                    {
                        foreach (var selectedUser in selectedUsers)
                        {
                            DataRow dtr2 = dt.NewRow();
                            dtr2["BRWID"] = (String.IsNullOrEmpty(ID)) ? null : ID;
                            dtr2["USERNAME"] = selectedUser.ToString();
                            dtr2["LAYOUT"] = (String.IsNullOrEmpty(text)) ? null : text;
                            dt.Rows.Add(dtr2);
                        }
                        
                        ds.Tables.Add(dt);

                        if (String.IsNullOrEmpty(message))
                        {
                            result = await request.SaveBrowsersLayout(ds);
                            if (result == 1)
                                DXMessageBox.Show("Η προβολή ανατέθηκε επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                            else
                                DXMessageBox.Show("Η προβολή δεν ανατέθηκε", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                        else
                            DXMessageBox.Show(message, "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                finally { if (result == 1) Set(); }
            }
        }

        /// <summary>
        /// Works like the save button, except that at least one user must be selected in cbUsers2.
        /// Without a selection nothing is sent and no message is shown, including any validation
        /// messages gathered above.
        /// </summary>
        private async void AssignUserBrowserButton_Click(object sender, RoutedEventArgs e)
        {
            int result = 0;
            string message = String.Empty;

            using (new WaitCursor())
            {
                try
                {
                    DataSet ds = new DataSet();
                    DataTable dt = new DataTable();
                    dt.Columns.Add("ID");
                    dt.Columns.Add("CODE");
                    dt.Columns.Add("NOTES");
                    dt.Columns.Add("BRMID");
                    dt.Columns.Add("QUERY");
                    dt.Columns.Add("ACTIVE");

                    if (String.IsNullOrEmpty(teCode.Text))
                    {
                        message += "Δηλώστε Κωδικό!" + Environment.NewLine;
                    }
                    if (String.IsNullOrEmpty(teNotes.Text))
                    {
                        message += "Δηλώστε Περιγραφή!" + Environment.NewLine;
                    }
                    if (cbBRM.SelectedIndex == -1)
                    {
                        message += "Δηλώστε Τύπο Προβολής!" + Environment.NewLine;
                    }
                    if (String.IsNullOrEmpty(teQuery.Text))
                    {
                        message += "Δηλώστε Query!" + Environment.NewLine;
                    }

                    DataRow dtr = dt.NewRow();
                    dtr["ID"] = (String.IsNullOrEmpty(ID)) ? null : ID;
                    dtr["CODE"] = (String.IsNullOrEmpty(teCode.Text)) ? null : teCode.Text;
                    dtr["NOTES"] = (String.IsNullOrEmpty(teNotes.Text)) ? null : teNotes.Text;
                    dtr["BRMID"] = (cbBRM.SelectedIndex == -1) ? null : cbBRM.EditValue.ToString();
                    dtr["QUERY"] = (String.IsNullOrEmpty(teQuery.Text)) ? null : teQuery.Text;
                    dtr["ACTIVE"] = (ceActive.IsChecked == null) ? false : ceActive.IsChecked;
                    dt.Rows.Add(dtr);
                    ds.Tables.Add(dt);

                    DataTable dt2 = new DataTable();
                    dt2.Columns.Add("BRWID");
                    dt2.Columns.Add("USERNAME");
                    // Unlike the save button, the current user is not added automatically; only
                    // the users selected here are assigned.
                    var selectedUsers = cbUsers2.EditValue as List<object>;
                    if (selectedUsers != null && selectedUsers.Count != 0)
                    {
                        foreach (var selectedUser in selectedUsers)
                        {
                            DataRow dtr2 = dt2.NewRow();
                            dtr2["BRWID"] = (String.IsNullOrEmpty(ID)) ? null : ID;
                            dtr2["USERNAME"] = selectedUser.ToString();
                            dt2.Rows.Add(dtr2);
                        }

                        ds.Tables.Add(dt2);

                        if (String.IsNullOrEmpty(message))
                        {
                            result = await request.SaveBrowsers(ds);
                            // As with saving, a nonzero result becomes the new ID. The finally
                            // block reloads through Set only when the result is exactly 1.
                            if (result != 0)
                            {
                                DXMessageBox.Show("Η προβολή ανατέθηκε επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                                ID = result.ToString();
                            }

                            else
                                DXMessageBox.Show("Η προβολή δεν ανατέθηκε", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                        else
                            DXMessageBox.Show(message, "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                finally { if (result == 1) Set(); }
            }
        }
    }
}
