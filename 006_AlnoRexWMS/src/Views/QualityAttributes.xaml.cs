/*
 * Loads quality attributes and the active attribute types through RestRequests, shows the
 * attributes in a grid, and saves the edited rows back. Set fills both datasets and rebuilds
 * Types, which the control exposes through its own DataContext for binding. Saving checks every
 * row for a code, description and type, sends the whole dataset, and reloads with Set only when
 * the server returns 1. The grid handlers enforce the editing rules: Ctrl+Delete removes only rows
 * without an ID, the type cannot be changed once a row has an ID, and the details button is
 * enabled only for saved rows of type "LookUp".
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Windows;


namespace AlnoRexWMS.Views
{
    public partial class QualityAttributes : UserControl
    {
        /// <summary>
        /// Created in Set and reused by SaveButtonClick, so Set must have run before a save.
        /// </summary>
        private RestRequests request;
        /// <summary>
        /// The table from this dataset is the grid's ItemsSource, so grid edits land in it, and it
        /// is what SaveButtonClick validates and sends.
        /// </summary>
        private DataSet dsAttributes;
        /// <summary>
        /// ID/description pairs of the active attribute types. BtnEdit_Loaded finds the "LookUp"
        /// type's ID here.
        /// </summary>
        public virtual ObservableCollection<Model> Types { get; set; }
        private MainWindow parentWindow;
        private DataSet dsAttrTypes;
        public QualityAttributes(MainWindow parentWindow)
        {
            this.parentWindow = parentWindow;
            this.DataContext = this;
            InitializeComponent();
            Set();
        }
        public async void Set()
        {
            try
            {
                // Rebuilt on each call so that a refresh does not append the types a second time.
                Types = new ObservableCollection<Model>();
                request = new RestRequests();
                dsAttributes = new DataSet();
                // AttrTypeID is converted to nvarchar so the column holds text, which can be
                // compared with the string IDs stored in Types.
                dsAttributes = await request.FillMobileCombobox("ID,convert(nvarchar(20),AttrTypeID) AttrTypeID,CODE,DESCRIPTION,NOTES,DIGITS,ACTIVE", "ATTRIBUTES");
                // The table argument carries the filter, so only active types are read.
                dsAttrTypes = await request.FillMobileCombobox("ID,DESCRIPTION", "attrtype where active=1");
                foreach (DataRow row in dsAttrTypes.Tables[0].Rows)
                {
                    Types.Add(new Model { ID = row["ID"].ToString(), Description = row["Description"].ToString() });
                }

                // Rebinding to the newly fetched table drops any edits that were not saved.
                gcAttributes.ItemsSource = dsAttributes.Tables[0];
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeQualityAttributes", ex == null ? "" : ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }

        private async void SaveButtonClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var message = String.Empty;
                var result = 0;
                using (WaitCursor cursor = new WaitCursor())
                {
                    try
                    {
                        // Stops at the first row that fails, checking code, then description, then
                        // type. Only that first problem is reported.
                        foreach (DataRow row in dsAttributes.Tables[0].Rows)
                        {
                            if (String.IsNullOrEmpty(row["CODE"].ToString()))

                            {
                                message += "Δηλώστε Κωδικό σε όλα τα χαρακτηριστικά!";
                                break;
                            }
                            else if (String.IsNullOrEmpty(row["DESCRIPTION"].ToString()))
                            {
                                message += "Δηλώστε Περιγραφή σε όλα τα χαρακτηριστικά!";
                                break;
                            }
                            else if (String.IsNullOrEmpty(row["AttrTypeID"].ToString()))
                            {
                                message += "Δηλώστε τύπο σε όλες τις γραμμές!";
                                break;
                            }
                        }
                        if (String.IsNullOrEmpty(message))
                        {
                            // The whole dataset is sent. A return of 1 means success, and any
                            // other value is shown as failure.
                            result = await request.SaveQualityAttributes(dsAttributes);
                            if (result == 1)
                            {
                                DXMessageBox.Show("Τα χαρακτηριστικά αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);

                            }
                            else
                                DXMessageBox.Show("Τα χαρακτηριστικά δεν αποθηκέυτηκαν", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error); ;
                        }
                        else
                            DXMessageBox.Show(message, "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Error); ;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex);
                        DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    finally
                    {
                        // Reloads only after a successful save, so a failed save leaves the user's
                        // edits in the grid.
                        if (result == 1)
                            Set();
                    }
                }

            }
            catch (Exception ex)
            {
                SetError.NewError("SaveButton_Click", ex == null ? "" : ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void GrvAttributeRows_InitNewRow(object sender, InitNewRowEventArgs e)
        {
            // New rows start as active.
            gcAttributes.SetCellValue(e.RowHandle, "ACTIVE", true);
        }

        private void GrvAttributeRows_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try

            {
                // Reacts only to Ctrl+Delete.
                if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                {
                    if (Keyboard.IsKeyDown(Key.Delete))
                    {

                        TableView view = sender as TableView;

                        if (view.Grid.SelectedItems.Count != 0)
                        {

                            List<int> rowhandle = new List<int>(view.Grid.GetSelectedRowHandles());

                            // Rows are deleted from the highest handle down, so removing one row
                            // does not shift the handles still waiting to be processed.
                            IOrderedEnumerable<int> orderedDescending = rowhandle.OrderByDescending(i => i);

                            // Batches the deletions into a single grid update, closed by
                            // EndDataUpdate.
                            view.Grid.BeginDataUpdate();

                            foreach (int i in orderedDescending)

                            {
                                // Only rows with no ID, which have never been saved, are removed.
                                // For example, if handles 2 (ID 17) and 5 (no ID) are selected,
                                // only 5 is deleted.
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
                DXMessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }

        private void grvRows_ShowingEditor(object sender, ShowingEditorEventArgs e)
        {
            try
            {
                var view = sender as TableView;
                if (view == null) return;

                var row = view.Grid.GetRow(e.RowHandle) as DataRowView;
                if (row == null) return;

                // The type can be chosen on new rows but is locked once the row has an ID.
                if (e.Column.FieldName == "AttrTypeID")
                {
                    var id = row["ID"]?.ToString();     
                    if (!string.IsNullOrWhiteSpace(id))
                    {
                        e.Cancel = true; 
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        private void BtnEdit_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                var btn = sender as SimpleButton;
                var cell = btn.DataContext as EditGridCellData;
                var row = (cell?.Row as DataRowView);
                
                if (row != null)
                {
                    var id = row["ID"]?.ToString();            
                    var type = row["AttrTypeID"]?.ToString();  

                    // Enabled only when the row has an ID and its AttrTypeID equals the ID of the
                    // type whose description is "LookUp".
                    btn.IsEnabled = !string.IsNullOrWhiteSpace(id) && type == Types.Where(x => x.Description == "LookUp").First().ID;
                }
            }
            catch (Exception)
            {
              
            }
        }

        private async void EditButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Passes the focused row's ID and description to the details window, which is
                // shown modally.
                var data = gcAttributes.GetFocusedRow() as DataRowView;
                var win = new AttrDetailsWindow(data["ID"].ToString(), data["Description"].ToString());
                win.ShowDialog();
            }
            catch (Exception ex)
            {
                SetError.NewError("OpenDetailsBrowser", ex == null ? "" : ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
