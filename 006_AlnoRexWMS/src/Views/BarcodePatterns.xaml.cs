/*
 * Shows the rows of the BarcodePatterns table in an editable grid and sends the whole set back to
 * the server in one save call. Set loads every column into a DataSet, replaces the field and binds
 * the grid to its first table. The save handler reads and sends that same table, so grid edits
 * reach the server through the shared dataset. Set runs again after a successful save, so the grid
 * then shows what the server returns. New rows start with an empty ID, and Ctrl+Delete uses that
 * empty ID to decide which rows it may remove.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Settings;

namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for BarcodePatterns.xaml
    /// </summary>
    public partial class BarcodePatterns : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Owner window for the print preview dialog opened by Export_ItemClick.
        /// </summary>
        MainWindow parentWindow;

        /// <summary>
        /// Assigned only inside Set, so SaveButton_Click depends on Set having reached this point
        /// at least once.
        /// </summary>
        RestRequests request;


        /// <summary>
        /// Bound through Tables[0] to gcItems; edits in the grid change these rows, and this set is
        /// what SaveButton_Click validates and sends.
        /// </summary>
        DataSet dsBarcodePatterns = new DataSet();

        public BarcodePatterns(MainWindow parentWindow)
        {
            this.parentWindow = parentWindow;
            this.DataContext = this;
            InitializeComponent();
            Set();
        }

        /// <summary>
        /// Runs from the constructor, from Refresh and after a successful save, and replaces the
        /// dataset and the grid binding each time. Because it is async void, failures are handled
        /// only by the catch below.
        /// </summary>
        public async void Set()
        {
            try
            {
                DataTable dtGlx = ReadXml.Galaxy;
                // Throws when the Galaxy table has no rows, which sends control to the catch, so
                // the grid is then not loaded.
                DataRow drGlx = dtGlx.Rows[0];

                request = new RestRequests();
                dsBarcodePatterns = await request.FillMobileCombobox("*", "BarcodePatterns");

                gcItems.ItemsSource = dsBarcodePatterns.Tables[0];
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeBarcodePatterns", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }

        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Any row whose Mask is empty (a DBNull value also gives an empty string) stops
                // the save before anything is sent.
                foreach (DataRow row in dsBarcodePatterns.Tables[0].Rows)
                {
                    if (string.IsNullOrEmpty(row["Mask"].ToString()))
                    {
                        DXMessageBox.Show("Συμπληρώστε Μάσκα σε όλες γραμμές",
                            "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        return;
                    }
                }

               
                // A result of 1 counts as success; any other value shows the failure message and
                // keeps the unsaved edits in the grid.
                var result = await request.SaveBarcodePatterns(dsBarcodePatterns);
                if (result == 1)
                {

                    DXMessageBox.Show("Οι μάσκες αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", MessageBoxButton.OK,
                        MessageBoxImage.Asterisk);
                    Set();
                }
                else
                    DXMessageBox.Show("Οι μάσκες δεν αποθηκέυτηκαν", "Αποτυχία!", MessageBoxButton.OK,
                        MessageBoxImage.Hand);

            }
            catch (Exception ex)
            {
                SetError.NewError("SaveBarcodePatterns", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private void Export_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                grvRows.ShowPrintPreviewDialog((Window)parentWindow);
            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// New grid rows get an empty ID, which is what marks them as unsaved for Ctrl+Delete, plus
        /// zero DecimalDigits and Active set to true.
        /// </summary>
        private void grvRows_InitNewRow(object sender, InitNewRowEventArgs e)
        {
            try
            {
                gcItems.SetCellValue(e.RowHandle, "ID", "");
                gcItems.SetCellValue(e.RowHandle, "DecimalDigits", "0");
                gcItems.SetCellValue(e.RowHandle, "Active", true);
           
            }
            catch (Exception ex)
            {
                SetError.NewError("grvRows_InitNewRow", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
        /// <summary>
        /// Ctrl+Delete removes selected rows, but only rows with no ID; rows already saved on the
        /// server are skipped without a message.
        /// </summary>
        private void grvRows_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                {
                    if (Keyboard.IsKeyDown(Key.Delete))
                    {
                        TableView view = sender as TableView;

                        if (view.Grid.SelectedItems.Count > 0)
                        {
                            var distinctHandles = new List<int>(view.Grid.GetSelectedRowHandles());
                            // Deleting from the highest handle down keeps lower handles valid;
                            // with handles 2, 5 and 7 the order is 7, 5, 2.
                            var ed = distinctHandles.OrderByDescending(i => i);

                            // Batches the deletions so the grid refreshes once after EndDataUpdate
                            // rather than after each row.
                            view.Grid.BeginDataUpdate();
                            foreach (var i in ed)
                            {
                                if (string.IsNullOrEmpty(view.Grid.GetCellValue(i, "ID")?.ToString()))
                                {
                                    view.DeleteRow(i);
                                }
                            }
                            view.Grid.EndDataUpdate();

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

    }
}
