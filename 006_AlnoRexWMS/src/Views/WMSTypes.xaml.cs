/*
 * Edits the WMSDotType table in gcTypes, binding the fetched DataTable itself rather than a list
 * of objects. Set fetches every column and binds Tables[0]; saving sends that same DataSet, with
 * the grid's in-place changes, through SaveWMSTypes and reloads on a result of 1. New grid rows
 * start with Active set to true, and Ctrl+Delete removes selected rows, but only those whose ID is
 * empty.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Windows;
using Settings = AlnoRexWMS.Settings;

namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for WMSTypes.xaml
    /// </summary>
    public partial class WMSTypes : UserControl
    {
        RestRequests request;
        DataSet dsWMSTypes;
        public WMSTypes()
        {
            InitializeComponent();
            // The control is its own DataContext, so XAML bindings resolve against its members.
            this.DataContext = this;
            Set();
        }

        public async void Set()
        {
            try
            {
                request = new RestRequests();
                dsWMSTypes = new DataSet();
                using (new WaitCursor())
                {
                    dsWMSTypes = await request.FillMobileCombobox("*", "WMSDotType");
                    // The grid edits this DataTable directly, so SaveButton_Click can send
                    // dsWMSTypes as is, with no copy step.
                    gcTypes.ItemsSource = dsWMSTypes.Tables[0];
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeWMSTypes", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }
        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            // result starts at 0, so when SaveWMSTypes throws, the reload at the end is skipped.
            int result = 0;
            string message = string.Empty;
            using (new WaitCursor())
            {
                try
                {
                    result = await request.SaveWMSTypes(dsWMSTypes);
                    if (result == 1)
                    {
                        DXMessageBox.Show("Οι τύποι αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }
                    else
                        DXMessageBox.Show("Οι τύποι δεν αποθηκέυτηκαν", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
            // Set runs after this handler's WaitCursor is disposed; Set opens its own.
            if (result == 1)
                Set();
        }
        private void GrvWMSTypesRows_InitNewRow(object sender, InitNewRowEventArgs e)
        {
            try
            {
                // Each row added in the grid starts with Active true; any exception here is
                // ignored and the row keeps its default.
                gcTypes.SetCellValue(e.RowHandle, "Active", true);
            }
            catch (Exception)
            {
            }
        }
        private void GrvWMSTypesRows_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // The Control state is read from Keyboard rather than from e, and Delete must be
                // down at the same time.
                if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                {
                    if (Keyboard.IsKeyDown(Key.Delete))
                    {
                        TableView view = sender as TableView;
                        if (view.Grid.SelectedItems.Count > 0)
                        {
                            List<int> selectedRows = new List<int>(view.Grid.GetSelectedRowHandles());
                            // Handles are visited from highest to lowest, so deleting one leaves
                            // the lower handles still to be visited on their rows; with handles 2
                            // and 5 selected, 5 is deleted before 2.
                            var rowHandles = selectedRows.OrderByDescending(i => i);
                            // BeginDataUpdate and EndDataUpdate wrap the deletions so the grid
                            // refreshes once for the batch.
                            view.Grid.BeginDataUpdate();
                            foreach (int rowhandle in rowHandles)
                            {
                                // The ID is read through the grid by row handle, so sorting and
                                // filtering do not change which row is checked.
                                if (string.IsNullOrEmpty(Convert.ToString(view.Grid.GetCellValue(rowhandle, "ID")))) {
                                    // Only rows with an empty ID are removed; a selected row that
                                    // has an ID stays.
                                    view.DeleteRow(rowhandle);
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
