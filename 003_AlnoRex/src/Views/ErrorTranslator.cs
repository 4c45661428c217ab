/*
 * Loads the "MBSyncErrorTranslator" rows through RestRequests into an editable grid and uploads
 * the edited DataSet with SaveErrorTranslations. Set runs at construction and on Refresh. It
 * creates the RestRequests instance that Save reuses and rebinds the grid. Save first requires
 * SearchText and TranslatedMessage on every remaining row, then uploads. A result of 1 counts as
 * success and triggers a reload. New grid rows receive default ID, Priority and Active values.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using AlnoRex.Functions;
using AlnoRexWMS.Models;
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace AlnoRex.Views
{
    /// <summary>
    /// Interaction logic for ErrorTranslator.xaml
    /// </summary>
    public partial class ErrorTranslator : UserControl
    {
        /// <summary>
        /// Shared between Set and Save. If Set never succeeded it stays null, and Save's loop
        /// throws into its catch.
        /// </summary>
        private DataSet dsErrorsTranslates;
        private RestRequests request;

        public ErrorTranslator()
        {
            InitializeComponent();
            this.DataContext = this;

            Set();
        }

        public async void Set()
        {
            try
            {
                request = new RestRequests();

                using (WaitCursor wait = new WaitCursor())
                {
                    // A new request object is created on each load, replacing the one Save uses.
                    dsErrorsTranslates = await request.FillMobileCombobox("*", "MBSyncErrorTranslator");

                    // Only the first table is shown and edited.
                    gcItems.ItemsSource = dsErrorsTranslates.Tables[0];
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeBO2WMS", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }

        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            int result = 0;
            string message = string.Empty;
            using (WaitCursor wait = new WaitCursor())
            {
                try
                {
                    // Checking stops at the first bad row, so only one warning is shown. For
                    // example, an empty SearchText in row 2 hides a missing TranslatedMessage in
                    // row 5. DBNull converts to "" and counts as empty.
                    foreach (DataRow r in dsErrorsTranslates.Tables[0].Rows)
                    {
                        // Deleted rows are skipped because their current values can't be read.
                        if (r.RowState == DataRowState.Deleted)
                            continue;
                        if (string.IsNullOrEmpty(r["SearchText"].ToString()))
                        {
                            message += "Δηλώστε Κωδικό σε όλες τις σειρές!";
                            break;
                        }
                        else if (string.IsNullOrEmpty(r["TranslatedMessage"].ToString()))
                        {
                            message += "Δηλώστε Περιγραφή σε όλες τις σειρές!";
                            break;
                        }
                    }

                    if (string.IsNullOrEmpty(message))
                    {
                        // Deleted rows can't be read when the set is serialized, so they are
                        // dropped first.
                        dsErrorsTranslates.AcceptChanges();
                        // Any result other than 1 is treated as failure.
                        result = await request.SaveErrorTranslations(dsErrorsTranslates);
                        if (result == 1)
                            DXMessageBox.Show("Οι μεταφράσεις αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                        else
                            DXMessageBox.Show("Οι μεταφράσεις δεν αποθηκεύτηκαν", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                        DXMessageBox.Show(message, "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Error);

                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            // Runs after the wait cursor is disposed. Set shows its own cursor and replaces the
            // grid source with the freshly stored rows.
            if (result == 1) Set();
        }

        private void grvRows_InitNewRow(object sender, InitNewRowEventArgs e)
        {
            try
            {
                // ID starts empty and Priority as the string "100". SearchText and
                // TranslatedMessage are left blank, so Save's check forces the user to fill them.
                gcItems.SetCellValue(e.RowHandle, "ID", "");
                gcItems.SetCellValue(e.RowHandle, "Priority", "100");
                gcItems.SetCellValue(e.RowHandle, "Active", true);
            }
            catch (Exception ex)
            {
                SetError.NewError(nameof(grvRows_InitNewRow), ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
