/*
 * Editor for the detail values of one attribute. The constructor shows a label and loads into the
 * grid the AttrD rows that have the given AttrID. New grid rows are prefilled with that AttrID and
 * marked active, and Save sends the whole DataSet back through RestRequests once every row has a
 * description. Ctrl+Delete removes only selected rows that have no ID, and the window closes only
 * when the save call returns 1.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;

namespace AlnoRexWMS.Windows
{
    /// <summary>
    /// Interaction logic for AttrDetailsWindow.xaml
    /// </summary>
    public partial class AttrDetailsWindow : ThemedWindow
    {
        RestRequests request;
        DataSet dsAttrds;


        /// <summary>
        /// Kept as the raw string passed in: InitNewRow writes it unchanged into ATTRID, while the
        /// load query uses its parsed numeric form.
        /// </summary>
        string AttrID;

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
                long attrId;
                // If AttrID does not parse, attrId stays 0 and the query filters on AttrID=0.
                long.TryParse(AttrID, out attrId);
                dsAttrds = new DataSet();
                dsAttrds = await request.FillMobileCombobox("ID,ATTRID,DESCRIPTION,ACTIVE", "AttrD where AttrID=" + attrId);
                // The grid edits dsAttrds.Tables[0] directly, so the rows added or changed in the
                // grid are what Save later sends.
                gcAttrD.ItemsSource = dsAttrds.Tables[0];
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeAttrDetailsWindow", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void GrvAttributeRows_InitNewRow(object sender, DevExpress.Xpf.Grid.InitNewRowEventArgs e)
        {
            gcAttrD.SetCellValue(e.RowHandle, "ATTRID", AttrID);
            gcAttrD.SetCellValue(e.RowHandle, "ACTIVE", true);
        }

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
                        foreach (DataRow row in dsAttrds.Tables[0].Rows)
                        {
                            // DBNull becomes an empty string here, so missing and blank
                            // descriptions are both rejected, and the loop stops at the first such
                            // row so the message appears only once.
                            if (string.IsNullOrEmpty(row["DESCRIPTION"].ToString()))
                            {
                                message += "Δηλώστε Περιγραφή σε όλες τα χαρακτηριστικά!";
                                break;
                            }

                        }

                        if (string.IsNullOrEmpty(message))
                        {
                            result = await request.SaveQualityAttrDs(dsAttrds);
                            // Only a return value of 1 counts as success, and any other value
                            // keeps the window open with a failure message.
                            if (result == 1)
                            { DXMessageBox.Show("Τα χαρακτηριστικά αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information); }
                            else DXMessageBox.Show("Τα χαρακτηριστικά δεν αποθηκέυτηκαν", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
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
                        // This runs even after an inner exception, and result is still 0 unless
                        // the save returned 1, so a rejected or failed save leaves the window open
                        // for correction.
                        if (result == 1) Close();
                    }
                }

            }
            catch (Exception ex)
            {
                SetError.NewError("SaveButton_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }



        private void GrvAttributeRows_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                {
                    if (Keyboard.IsKeyDown(Key.Delete))
                    {
                        var grv = sender as DevExpress.Xpf.Grid.TableView;
                        if (grv.Grid.SelectedItems.Count != 0)
                        {
                            List<int> Handles = new List<int>(grv.Grid.GetSelectedRowHandles());
                            // Deleting from the highest handle down keeps the lower handles
                            // pointing at their rows, so for selected handles 2, 5 and 7 the order
                            // is 7, 5, 2.
                            var result = Handles.OrderByDescending(i => i);

                            grv.Grid.BeginDataUpdate();
                            foreach (int i in result)
                            {
                                // Rows that carry an ID came from the load query and are skipped,
                                // so only rows added in the grid, whose ID is empty, are deleted.
                                if (string.IsNullOrEmpty(grv.Grid.GetCellValue(i, "ID")?.ToString()))
                                {
                                    grv.DeleteRow(i);
                                }

                            }
                            grv.Grid.EndDataUpdate();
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
