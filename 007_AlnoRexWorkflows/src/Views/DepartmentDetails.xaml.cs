/*
 * Shows and edits one workflow department, identified by the ID passed to the constructor. Set
 * loads the department row into the editors, the linked users and linked WDOT rows into two grids,
 * and the active War rows into cbWar, all through RestRequests. The remove buttons post an unlink
 * for the selected grid row and call Set again on success. The add buttons open modal dialogs that
 * receive the department ID and this view. SaveButton_Click copies the editors into a one-row
 * DataSet for SaveDepartment, and ApplyUserPrevilages hides saving from users whose type
 * description is "User".
 */
using DevExpress.Xpf.Core;
using AlnoRexWorkflows.Entities;
using AlnoRexWorkflows.Functions;
using AlnoRexWMS.Models;
using AlnoRexWorkflows.Windows;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Windows.Controls;


namespace AlnoRexWorkflows.Views
{
    /// <summary>
    /// Interaction logic for DepartmentDetails.xaml
    /// </summary>
    public partial class DepartmentDetails : UserControl
    {
        /// <summary>
        /// Department key; every query, remove call, dialog and save in this view uses it.
        /// </summary>
        public string ID;
        DataSet dsDepartment;
        DataSet dsUsers;
        DataSet dsWDOT;
        RestRequests request;
        MainWindow parentWindow;
        /// <summary>
        /// Options for cbWar; Set replaces the collection on each call, so a refresh rebuilds the
        /// list rather than appending to it.
        /// </summary>
        ObservableCollection<Model> Wars { get; set; }

        public DepartmentDetails(string ID, MainWindow parentWindow)
        {
            this.ID = ID;
            this.parentWindow = parentWindow;
            request = new RestRequests();
            InitializeComponent();
            // DataContext points at this control so XAML bindings resolve against its members.
            this.DataContext = this;
            // Set is async void, so it returns at its first await and ApplyUserPrevilages runs
            // before any data arrives; the constructor never waits for loading to finish.
            Set();

            // Checks which user service we have to apply
            ApplyUserPrevilages();
        }

        /// <summary>
        /// Wraps a value in single quotes and doubles any quote inside it for the SQL text built in
        /// Set, so ab'c becomes 'ab''c' and null becomes ''.
        /// </summary>
        private static string SqlQuote(string value)
        {
            return "'" + (value ?? string.Empty).Replace("'", "''") + "'";
        }

        public async void Set()
        {
            try
            {


                // The using block encloses every await, so the WaitCursor is disposed only after
                // all four queries and bindings complete, or when an exception leaves the block.
                using (new WaitCursor())
                {
                    dsDepartment = new DataSet();
                    dsUsers = new DataSet();

                    Wars = new ObservableCollection<Model>();

                    // The first argument is the column list and the second the table and filter
                    // text; Rows[0] assumes a match, so an unknown ID throws, ends in the catch
                    // below and leaves the later queries unrun.
                    dsDepartment = await request.FillMobileCombobox("*", "WFDepartment where ID=" + SqlQuote(ID));
                    teCode.Text = dsDepartment.Tables[0].Rows[0]["CODE"].ToString();
                    teDescr.Text = dsDepartment.Tables[0].Rows[0]["DESCRIPTION"].ToString();
                    // bool.Parse accepts only True or False text, ignoring case and surrounding
                    // spaces; a null column turns into an empty string and throws FormatException,
                    // which also ends in the catch.
                    ceActive.IsChecked = bool.Parse(dsDepartment.Tables[0].Rows[0]["ACTIVE"].ToString());
                    ceISCONTROLDP.IsChecked = bool.Parse(dsDepartment.Tables[0].Rows[0]["ISCONTROLDP"].ToString());
                    ceISFINALDEST.IsChecked = bool.Parse(dsDepartment.Tables[0].Rows[0]["ISFINALDEST"].ToString());
                    ceISRECEIVESDP.IsChecked = bool.Parse(dsDepartment.Tables[0].Rows[0]["ISRECEIVESDP"].ToString());
                    cbWar.EditValue = dsDepartment.Tables[0].Rows[0]["WARID"].ToString();
                    teNotes.Text = dsDepartment.Tables[0].Rows[0]["NOTES"].ToString();



                    // The aliased columns give the grid its column headers, and a.Active is the
                    // active flag of the link row, not of the user.
                    dsUsers = await request.FillMobileCombobox("mbuser.ID,FirstName+ ' ' + LastName as 'Χρήστης',a.Active Ενεργός", "WFLinkUsersDeparments a inner join Mbuser on MbUser.ID=MBUserID where WFDepartmentID=" + SqlQuote(ID));
                    gcUsers.ItemsSource = dsUsers.Tables[0];
                    // ID stays in the table but is hidden from view, because BtnDeleteUser_Click
                    // reads it from the selected row.
                    gcUsers.Columns["ID"].Visible = false;


                    // Same pattern for WDOT rows linked through WFLinkWDOTDeparments;
                    // BtnDeleteInvoice_Click later reads the hidden ID.
                    dsWDOT = await request.FillMobileCombobox("WDOT.ID,CODE+ ' ' + NOTES as 'Παραστατικό',a.Active Ενεργό", "WFLinkWDOTDeparments a inner join WDOT on WDOT.ID=WDOTID where WFDepartmentID=" + SqlQuote(ID));
                    gcInvoiceTypes.ItemsSource = dsWDOT.Tables[0];
                    gcInvoiceTypes.Columns["ID"].Visible = false;

                    // Only War rows with Active=1 are offered, ordered by code, each shown as code
                    // and notes joined by ' - '.
                    DataSet dsWar = await request.FillMobileCombobox("ID,Code+ ' - ' +Notes as Description", "War where Active=1 order by code");
                    foreach (DataRow row in dsWar.Tables[0].Rows)
                    {
                        // Each ID is upper-cased before it becomes the combo's value.
                        Wars.Add(new Model() { ID = row["ID"].ToString().ToUpper(), Description = row["Description"].ToString() });
                    }

                    cbWar.ItemsSource = Wars;
                    cbWar.DisplayMember = "Description";
                    cbWar.ValueMember = "ID";


                }
            }
            catch (Exception ex)
            {
                // Any failure in the chain above, such as a missing row or an unparsable flag, is
                // shown in a message box and the remaining steps are skipped.
                DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }

        public void ApplyUserPrevilages()
        {
            // Exact, case-sensitive comparison: only the description "User" hides Save; any other
            // type keeps it visible.
            if (parentWindow.currentUser.usertype.Description == "User")
            {
                this.btnSave.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        private async void BtnDeleteUser_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // With no selected row the handler does nothing and shows no message.
                DataRowView selectedUser = this.gcUsers.SelectedItem as DataRowView;
                if (selectedUser != null)
                {
                    string UserID = selectedUser["ID"].ToString();

                    // A result of 0 counts as failure; any other value, negative included, counts
                    // as success and reloads the view through Set.
                    int result = await request.PostRemoveUserFromDepartment(ID, UserID);

                    if (result == 0)
                    {
                        DXMessageBox.Show("Ο χρήστης δεν αφαιρέθηκε!", "Σφάλμα!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                    }
                    else
                    {
                        DXMessageBox.Show("Ο χρήστης αφαιρέθηκε επιτυχώς!", "Επιτυχία!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                        Set();
                    }
                }

            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }

        private void BtnInsertUser_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The dialog receives the department ID and this view; ShowDialog blocks until it
            // closes, and this handler does not reload afterwards.
            AddUserToDepartment insertUsersToDepartment = new AddUserToDepartment(ID, this);
            insertUsersToDepartment.ShowDialog();
        }

        private async void BtnDeleteInvoice_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                DataRowView selectedInvoiceType = this.gcInvoiceTypes.SelectedItem as DataRowView;
                if (selectedInvoiceType != null)
                {
                    string InvoiceTypeID = selectedInvoiceType["ID"].ToString();

                    // Same rule as for users: 0 means nothing was removed, and anything else
                    // reloads the view.
                    int result = await request.PostRemoveInvoiceTypeFromDepartment(ID, InvoiceTypeID);

                    if (result == 0)
                    {
                        DXMessageBox.Show("Η κίνηση δεν αφαιρέθηκε!", "Σφάλμα!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                    }
                    else
                    {
                        DXMessageBox.Show("Η κίνηση αφαιρέθηκε επιτυχώς!", "Επιτυχία!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                        Set();
                    }
                }

            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }

        private void BtnInsertInvoice_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            AddInvoiceTypeToDepartment insertInvoiceTypeToDepartment = new AddInvoiceTypeToDepartment(ID, this);
            insertInvoiceTypeToDepartment.ShowDialog();
        }

        private void RefreshButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Reloads every section from the server, overwriting any unsaved edits in the editors.
            Set();
        }

        private async void SaveButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            string message = string.Empty;
            int result = 0;

            using (new WaitCursor())
            {
                try
                {
                    // SaveDepartment receives a DataSet holding one table with one row; the
                    // columns are added by name only, so each is a string column.
                    DataSet ds = new DataSet();
                    DataTable dt = new DataTable();
                    dt.Columns.Add("ID");
                    dt.Columns.Add("CODE");
                    dt.Columns.Add("DESCRIPTION");
                    dt.Columns.Add("NOTES");
                    dt.Columns.Add("WARID");
                    dt.Columns.Add("ISCONTROLDP");
                    dt.Columns.Add("ISFINALDEST");
                    dt.Columns.Add("ISRECEIVESDP");
                    dt.Columns.Add("ACTIVE");

                    DataRow dtr = dt.NewRow();

                    // Validation collects every problem into message, one per line, so the user
                    // sees all of them in one box instead of only the first.
                    if (string.IsNullOrEmpty(teCode.Text))
                    {
                        message = message + "Δηλώστε Κωδικό!" + Environment.NewLine;
                    }
                    if (string.IsNullOrEmpty(teDescr.Text))
                    {
                        message = message + "Δηλώστε Περιγραφή!" + Environment.NewLine;
                    }

                    // Both tests must hold, so an EditValue that is not empty passes even when no
                    // item is selected.
                    if (cbWar.SelectedIndex == -1 && string.IsNullOrEmpty(cbWar.EditValue.ToString()))
                    {
                        message += "Δηλώστε Αποθήκη!" + Environment.NewLine;
                    }

                    // The row is filled even when validation failed; it is only sent when message
                    // is empty.
                    dtr["ID"] = ID;
                    

                    // Empty editor text is written as null rather than as an empty string.
                    dtr["CODE"] = string.IsNullOrEmpty(teCode.Text) ? null : teCode.Text;
                    dtr["DESCRIPTION"] = string.IsNullOrEmpty(teDescr.Text) ? null : teDescr.Text;
                    dtr["WARID"] = string.IsNullOrEmpty(cbWar.EditValue.ToString()) ? null : cbWar.EditValue.ToString();
                    dtr["NOTES"] = string.IsNullOrEmpty(teNotes.Text.ToString()) ? null : teNotes.Text;
                    dtr["ISCONTROLDP"] = ceISCONTROLDP.IsChecked;
                    dtr["ISFINALDEST"] = ceISFINALDEST.IsChecked;
                    dtr["ISRECEIVESDP"] = ceISRECEIVESDP.IsChecked;
                    dtr["ACTIVE"] = ceActive.IsChecked;
                    
                    dt.Rows.Add(dtr);
                    ds.Tables.Add(dt);
                    
                    if (string.IsNullOrEmpty(message))
                    {
                        result = await request.SaveDepartment(ds);
                        // Only a positive result counts as saved; 0 or a negative value shows the
                        // failure box.
                        if (result > 0)
                        {
                            DXMessageBox.Show("Οι αλλαγές αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                        }
                        else DXMessageBox.Show("Οι αλλαγές δεν αποθηκέυτηκαν", "Αποτυχία!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                    }
                    else DXMessageBox.Show(message, "Προσοχή!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                }
                catch (Exception ex)
                {
                    // The full exception goes to the console, while the box shows only its
                    // message.
                    Console.WriteLine(ex);
                    DXMessageBox.Show(ex.Message, "Αποτυχία", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                }
            }
        }
    }
}
