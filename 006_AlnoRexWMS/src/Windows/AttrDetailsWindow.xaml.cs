/*
 * Edits the detail values of one attribute in a grid bound to a DataSet. Set loads the AttrD rows
 * for the attribute ID into dsAttrds and binds that table, so grid edits, new rows and deletions
 * change the table directly. New rows are prefilled with the attribute ID and marked active.
 * Saving checks that every row has a description, then sends the whole DataSet through
 * SaveQualityAttrDs and closes the window when that call returns 1.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace AlnoRexWMS.Windows
{
    /// <summary>
    /// Interaction logic for AttrDetailsWindow.xaml
    /// </summary>
    public partial class AttrDetailsWindow : ThemedWindow
    {
        private RestRequests request;
        /// <summary>
        /// Holds the table the grid edits; SaveButtonClick validates and sends this same DataSet.
        /// </summary>
        private DataSet dsAttrds;
        /// <summary>
        /// Attribute ID as text, used both in the load filter and as the ATTRID of new rows.
        /// </summary>
        private string AttrID;

        public AttrDetailsWindow(string AttrID, string Label)
        {
            this.AttrID = AttrID;
            request = new RestRequests();
            InitializeComponent();
            lb.Content = Label;
            Set();
        }

        public async void Set()
        {
            try
            {
                dsAttrds = new DataSet();
                dsAttrds = await request.FillMobileCombobox("ID,ATTRID,DESCRIPTION,ACTIVE", "AttrD where AttrID=" + AttrID);
                gcAttrD.ItemsSource = dsAttrds.Tables[0];
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeAttrDetailsWindow", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void GrvAttributeRows_InitNewRow(object sender, InitNewRowEventArgs e)
        {
            // New rows get no ID here. Rows without an ID, such as these, are the only ones the
            // Ctrl+Delete handler removes.
            gcAttrD.SetCellValue(e.RowHandle, "ATTRID", AttrID);
            gcAttrD.SetCellValue(e.RowHandle, "ACTIVE", true);
        }

        private async void SaveButtonClick(object sender, RoutedEventArgs e)
        {
            try
            {
                string message = string.Empty;
                // Declared outside the inner try so that its finally can read the save result.
                int result = 0;
                using (WaitCursor waitCursor = new WaitCursor())
                {
                    try
                    {
                        // Stops at the first row with an empty description, so the warning is
                        // added once however many rows are blank.
                        foreach (DataRow row in dsAttrds.Tables[0].Rows)
                        {
                            if (String.IsNullOrEmpty(row["DESCRIPTION"].ToString()))
                            {
                                message += "Δηλώστε Περιγραφή σε όλες τα χαρακτηριστικά!";
                                break;
                            }
                        }
                        if (message == "")
                        {
                            result = await request.SaveQualityAttrDs(dsAttrds);
                            if (result == 1)
                            {
                                DXMessageBox.Show("Τα χαρακτηριστικά αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                                
                            }
                            else
                                DXMessageBox.Show("Τα χαρακτηριστικά δεν αποθηκέυτηκαν", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                        else DXMessageBox.Show(message, "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex);
                        DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    finally
                    {
                        // Closes only when the save returned 1. A failed check, a failed save or
                        // an exception keeps the edits open in the grid.
                        if (result == 1)
                            this.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs anything thrown outside the inner try, such as while creating the wait
                // cursor.
                SetError.NewError("SaveButton_Click", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }


        private void GrvAttributeRows_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Acts on Ctrl+Delete. Control is taken from the modifier flags and Delete from
                // the current keyboard state.
                if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                {
                    if (Keyboard.IsKeyDown(Key.Delete))
                    {
                        TableView dg = sender as TableView;
                        if (dg.Grid.SelectedItems.Count > 0)
                        {
                            var newRowHandles = new List<int>(dg.Grid.GetSelectedRowHandles());
                            // Deletes from the highest handle down, for example 5 before 2, so
                            // removing a row does not shift the handles still to be deleted.
                            var descendingRowHandles = newRowHandles.OrderByDescending(i => i);
                            // Batches the deletions into one grid refresh, which EndDataUpdate
                            // below ends.
                            dg.Grid.BeginDataUpdate();
                            foreach (var rowHandle in descendingRowHandles)
                            {
                                var rowView = dg.Grid.GetRow(rowHandle) as DataRowView;
                                // Only rows with an empty ID are removed; selected rows that have
                                // an ID are left in place.
                                if (rowView != null && String.IsNullOrEmpty(rowView["ID"].ToString()))
                                {
                                    dg.DeleteRow(rowHandle);
                                }
                            }
                            dg.Grid.EndDataUpdate();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
