/*
 * Edits one print parameter record: its code, description, SQL query, the query column that
 * supplies the value, and an active flag. The constructor calls Set, which creates the
 * RestRequests instance before its first await, so every handler later finds it in place. With an
 * ID, Set loads that record into the editors; with an empty ID, it starts a new one. Clicking the
 * column combobox fetches only the query's columns, the run button shows the query's full result
 * in the grid, and saving sends a one-row table whose returned number becomes the control's ID for
 * later saves.
 */
using DevExpress.Data;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using AlnoRexUser.Functions;
using AlnoRexWMS.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AlnoRexUser.Views
{
    public partial class PrintParameterDetails : UserControl
    {
        private MainWindow parentWindow;
        private RestRequests request;
        /// <summary>
        /// Key of the edited record. It is empty for a new record and is replaced by the saved
        /// record's number after a successful save.
        /// </summary>
        private string ID;
        private DataSet dsBrowser;

        public PrintParameterDetails(string ID, MainWindow mainWindow)
        {
            parentWindow = mainWindow;
            this.ID = ID;
            InitializeComponent();
            this.DataContext = this;
            Set();
        }
        public async void Set()
        {
            try
            {
                request = new RestRequests();
                // The wait cursor is disposed only after the awaited load completes, so it stays
                // up for the whole request.
                using (new WaitCursor())
                {
                    if (!String.IsNullOrEmpty(ID))
                    {
                        // Only the first row of the result is read. An empty result makes Rows[0]
                        // throw, which lands in the catch below.
                        dsBrowser = await request.FillMobileCombobox("*", $"PrintParameters where ID={ID}");
                        teCode.Text = dsBrowser.Tables[0].Rows[0]["CODE"].ToString();
                        teNotes.Text = dsBrowser.Tables[0].Rows[0]["DESCRIPTION"].ToString();
                        teQuery.Text = dsBrowser.Tables[0].Rows[0]["QUERY"].ToString();
                        // bool.Parse accepts only True or False text, in any letter case. Any
                        // other stored value throws a FormatException.
                        ceActive.IsChecked = bool.Parse(dsBrowser.Tables[0].Rows[0]["ACTIVE"].ToString());
                        cbColumn.EditValue = dsBrowser.Tables[0].Rows[0]["VALUE"].ToString();
                    }
                    else
                    {
                        // A new parameter starts out active.
                        ceActive.IsChecked = true;
                    }
                }
            }

            catch (Exception ex)
            {
                SetError.NewError("InitializePrintParametersDetails", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        private async void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(teQuery.Text))
                {
                    // The query is wrapped as a derived table named a with a 1=0 filter, so the
                    // result carries the query's columns but no rows. Those column names become
                    // the combobox items.
                    DataSet dsTemp = await request.FillMobileCombobox("*", $"({teQuery.Text}) a where 1=0");
                    if (dsTemp != null)
                    {
                        List<string> columns = dsTemp.Tables[0].Columns.Cast<DataColumn>().Select(x => x.ColumnName).ToList();
                        cbColumn.ItemsSource = columns;
                    }
                    else
                    {
                        DXMessageBox.Show("Κάτι πήγε στραβά στο Query", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }

                    // The popup is opened here once the items are filled. A null result returns
                    // earlier and leaves it closed.
                    ComboBoxEdit editor = sender as ComboBoxEdit;
                    if (editor != null)
                        editor.IsPopupOpen = true;
                }
                else
                {
                    DXMessageBox.Show("Σημπληρώστε Query", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                }

            }
            catch (Exception ex)
            {
                SetError.NewError("ComboBoxEdit_PreviewMouseLeftButtonDown", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void Export_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Opens a print preview of the detail grid, owned by the main window.
                grvDetRows.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            int result = 0;
            string message = string.Empty;
            using (new WaitCursor())
            {
                try
                {
                    // Columns added by name only take string type by default, so every field goes
                    // to the service as text or null.
                    DataSet ds = new DataSet();
                    DataTable dt = new DataTable();
                    dt.Columns.Add("ID");
                    dt.Columns.Add("CODE");
                    dt.Columns.Add("DESCRIPTION");
                    dt.Columns.Add("VALUE");
                    dt.Columns.Add("QUERY");
                    dt.Columns.Add("ACTIVE");
                    // Each missing field appends its own line to message, so the user sees all of
                    // them in one box before anything is sent.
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
                    DataRow dtr = dt.NewRow();
                    dtr["ID"] = string.IsNullOrEmpty(ID)? null : ID;
                    dtr["CODE"] = string.IsNullOrEmpty(teCode.Text) ? null : teCode.Text;
                    dtr["DESCRIPTION"] = string.IsNullOrEmpty(teNotes.Text) ? null : teNotes.Text;
                    dtr["VALUE"] = cbColumn.Text;
                    dtr["QUERY"] = string.IsNullOrEmpty(teQuery.Text) ? null : teQuery.Text;
                    // A null IsChecked is sent as false.
                    dtr["ACTIVE"] = ceActive.IsChecked.HasValue ? ceActive.IsChecked : false;
                    dt.Rows.Add(dtr);
                    ds.Tables.Add(dt);
                    if (string.IsNullOrEmpty(message))
                    {
                        // A nonzero result counts as success and becomes the record's ID, so the
                        // next save from this tab sends that ID instead of null.
                        result = await request.SavePrintParameters(ds);

                        if (result != 0)
                        {
                            DXMessageBox.Show("Η παράμετρος αποθηκεύτηκε επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                            ID = result.ToString();
                        }
                        else
                            DXMessageBox.Show("Η παράμετρος δεν αποθηκεύτηκε", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        DXMessageBox.Show(message, "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                finally
                {
                    // The finally block also runs after the validation return, when result is
                    // still 0. Set reloads the editors only when the service returned exactly 1.
                    if (result == 1)
                        Set();
                }
            }
        }

        private async void RunButton_Click(object sender, RoutedEventArgs e)
        {
            string message = string.Empty;
            using (new WaitCursor())
            {
                try
                {
                    // The query text is wrapped as a derived table named a, its whole result is
                    // bound to the grid, and the columns are then fitted to their contents.
                    DataSet dsTemp = await request.FillMobileCombobox("*", $"({teQuery.Text}) a");
                    if (dsTemp != null)
                    {
                        gcDet.ItemsSource = dsTemp.Tables[0];
                        grvDetRows.BestFitColumns();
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
            }
        }

    }
}
