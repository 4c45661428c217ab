/*
 * Edits one print parameter record and lets the user try out its query. When an ID is given, Set
 * loads that record's code, description, query, active flag and value column into the form;
 * otherwise it starts blank with Active checked. Clicking the column combo runs the query with no
 * rows returned, to list the column names it produces. The Run button shows the query's rows in
 * the grid. Save checks the required fields, packs them into a one-row DataSet for
 * SavePrintParameters and keeps the returned ID. The request field is assigned in Set before its
 * first await, so it already exists when the constructor returns and the handlers use it.
 */
using DevExpress.Xpf.Editors;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for PrintParameterDetails.xaml
    /// </summary>
    public partial class PrintParameterDetails : UserControl
    {
        MainWindow parentWindow;
        private RestRequests request;
        private DataSet dsBrowser;
        /// <summary>
        /// Empty for a new record; replaced by the ID returned from a successful save, so later
        /// saves send that ID.
        /// </summary>
        string ID;
        public PrintParameterDetails(string ID, MainWindow mainWindow)
        {
            parentWindow = mainWindow;
            this.ID = ID;
            InitializeComponent();
            this.DataContext = this;
            // Runs after InitializeComponent because Set writes straight into the named controls.
            Set();
        }
        /// <summary>
        /// async void, so callers cannot await it; every failure is caught here and shown in a
        /// message box.
        /// </summary>
        public async void Set()
        {
            try
            {
                request = new RestRequests();
                using (var wc = new WaitCursor())
                {
                    if (!String.IsNullOrEmpty(ID))
                    {
                        // Int64.Parse throws on a non-numeric ID, and Rows[0] throws when no row
                        // matches; both land in the catch below.
                        dsBrowser = await request.FillMobileCombobox("*", "PrintParameters where ID=" + Int64.Parse(ID));
                        teCode.Text = dsBrowser.Tables[0].Rows[0]["CODE"].ToString();
                        teNotes.Text = dsBrowser.Tables[0].Rows[0]["DESCRIPTION"].ToString();
                        teQuery.Text = dsBrowser.Tables[0].Rows[0]["QUERY"].ToString();
                        // Boolean.Parse accepts only true/false text, in any letter case; any
                        // other stored value throws.
                        ceActive.IsChecked = Boolean.Parse(dsBrowser.Tables[0].Rows[0]["ACTIVE"].ToString());
                        // Sets the chosen column before the combo has any items; the item list is
                        // filled only when the combo is clicked.
                        cbColumn.EditValue = dsBrowser.Tables[0].Rows[0]["VALUE"].ToString();
                    }
                    else
                    {
                        ceActive.IsChecked = true;
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializePrintParametersDetails", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Runs before the combo handles the mouse press. The query is wrapped as a derived table
        /// with a false filter, so the server returns its columns but no rows. For example, "select
        /// a,b from t" becomes "(select a,b from t) a where 1=0" and yields the items a and b.
        /// </summary>
        private async void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (!String.IsNullOrEmpty(teQuery.Text))
                {
                    DataSet dsTemp = await request.FillMobileCombobox("*", "(" + teQuery.Text + ") a where 1=0");
                    // A null DataSet is the only failure signal from FillMobileCombobox used here;
                    // a query error that does not throw ends up in this branch.
                    if (dsTemp != null)
                    {
                        List<string> columns = dsTemp.Tables[0].Columns.Cast<DataColumn>()
                                 .Select(x => x.ColumnName)
                                 .ToList();
                        cbColumn.ItemsSource = columns;
                    }
                    else
                    {
                        DevExpress.Xpf.Core.DXMessageBox.Show("Κάτι πήγε στραβά στο Query", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }

                    // The popup is opened by hand only after ItemsSource is replaced, so the list
                    // matches the query as it is now.
                    if (sender is DevExpress.Xpf.Editors.ComboBoxEdit editor)
                        editor.IsPopupOpen = true;
                }
                else
                {
                    DevExpress.Xpf.Core.DXMessageBox.Show("Σημπληρώστε Query", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("ComboBoxEdit_PreviewMouseLeftButtonDown", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        private void Export_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // Print preview of the result grid, with the main window as owner.
                grvDetRows.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Every check runs before anything is sent, so the warning lists all missing fields
        /// together.
        /// </summary>
        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            Int32 result = 0;
            string message = string.Empty;
            using (var wc = new WaitCursor())
            {
                try
                {
                    DataSet ds = new DataSet();
                    DataTable dt = new DataTable();
                    dt.Columns.Add("ID");
                    dt.Columns.Add("CODE");
                    dt.Columns.Add("DESCRIPTION");
                    dt.Columns.Add("VALUE");
                    dt.Columns.Add("QUERY");
                    dt.Columns.Add("ACTIVE");

                    if (String.IsNullOrEmpty(teCode.Text))
                    {
                        message = message + "Δηλώστε Κωδικό!" + Environment.NewLine;
                    }
                    if (String.IsNullOrEmpty(teNotes.Text))
                    {
                        message = message + "Δηλώστε Περιγραφή!" + Environment.NewLine;
                    }
                    if (String.IsNullOrEmpty(cbColumn.Text))
                    {
                        message = message + "Δηλώστε Στήλη Αξίας!" + Environment.NewLine;
                    }
                    if (String.IsNullOrEmpty(teQuery.Text))
                    {
                        message = message + "Δηλώστε Query!" + Environment.NewLine;
                    }
                    // The row is built even when validation failed, but it is sent only when
                    // message is empty.
                    DataRow dtr = dt.NewRow();
                    // An empty ID, code, description or query is assigned null instead of empty
                    // text.
                    dtr["ID"] = String.IsNullOrEmpty(ID) ? null : ID;
                    dtr["CODE"] = String.IsNullOrEmpty(teCode.Text) ? null : teCode.Text;
                    dtr["DESCRIPTION"] = String.IsNullOrEmpty(teNotes.Text) ? null : teNotes.Text;
                    // The column combo's text is stored as it is, with no null conversion.
                    dtr["VALUE"] = cbColumn.Text;
                    dtr["QUERY"] = String.IsNullOrEmpty(teQuery.Text) ? null : teQuery.Text;
                    // A null (indeterminate) checkbox state is saved as false.
                    dtr["ACTIVE"] = ceActive.IsChecked == null ? false : ceActive.IsChecked;
                    dt.Rows.Add(dtr);
                    ds.Tables.Add(dt);
                    if (String.IsNullOrEmpty(message))
                    {
                        result = await request.SavePrintParameters(ds);
                        // Any nonzero result counts as success, and it becomes the record's ID.
                        if (result != 0)
                        {
                            DevExpress.Xpf.Core.DXMessageBox.Show("Η παράμετρος αποθηκεύτηκε επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                            ID = result.ToString();
                        }
                        else
                            DevExpress.Xpf.Core.DXMessageBox.Show("Η παράμετρος δεν αποθηκεύτηκε", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        DevExpress.Xpf.Core.DXMessageBox.Show(message, "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                finally
                {
                    // The form is reloaded from the server only when result is exactly 1. Any
                    // other nonzero ID keeps the values as typed.
                    if (result == 1)
                        Set();
                }
            }
        }
        /// <summary>
        /// Runs the full query without checking that it is empty. It wraps the query as the derived
        /// table "a" and loads every returned row into the grid.
        /// </summary>
        private async void RunButton_Click(object sender, RoutedEventArgs e)
        {
            string message = string.Empty;
            using (var wc = new WaitCursor())
            {
                try
                {
                    DataSet dsTemp = await request.FillMobileCombobox("*", "(" + teQuery.Text + ") a");
                    if (dsTemp != null)
                    {
                        gcDet.ItemsSource = dsTemp.Tables[0];
                        // Resizes the columns to the new result, since its columns change with
                        // each query.
                        grvDetRows.BestFitColumns();
                    }
                    else
                    {
                        DevExpress.Xpf.Core.DXMessageBox.Show("Κάτι πήγε στραβά!", "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }
    }
}
