/*
 * Edits pallet-related settings: captions for five lookup lists and for five string, five numeric
 * and five boolean fields, kept as Name/Value1 rows, plus the rows of five lookup grids, each tied
 * to one IDENTIFIER value from 0 to 4. Set creates the shared RestRequests object that every load
 * and save goes through, then fills the caption editors and all five grids. SaveButton_Click
 * writes the captions back and tells the parent window to rebuild its pallet module. Each grid is
 * validated, saved as a whole table and reloaded on its own. The grid index reaches the handlers
 * through a button Tag or a view name.
 */
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace AlnoRexWMS.Views
{
    public partial class PalletSettings : UserControl
    {
        /// <summary>
        /// The parent window is kept so a successful caption save can call ChangePalletModule on
        /// it. The DataContext is this control, so XAML bindings resolve against its own members.
        /// Set is async void and is not awaited, so the constructor returns before any data has
        /// loaded.
        /// </summary>
        public PalletSettings(MainWindow parentWindow)
        {
            this.parentWindow = parentWindow;
            InitializeComponent();

            this.DataContext = this;
            Set();
        }

        /// <summary>
        /// RefreshLabels is async void and is not awaited here, so its settings request runs
        /// alongside the lookup loads rather than before them. Because each RefreshLookUp catches
        /// its own errors, a failure in one grid still lets the later grids load. The catch here
        /// mainly covers errors raised before the first await.
        /// </summary>
        public async void Set()
        {
            try
            {
                // A new request object replaces the field on every call, including each click of
                // the refresh button. Every other load and save method reads this field, so none
                // of them works until Set has run.
                request = new RestRequests();

                RefreshLabels();

                // The grids load one after another in the order 0 to 4. Each call passes the
                // identifier together with the grid control that shows that identifier's rows.
                await RefreshLookUp(0, gcLookUp0);
                await RefreshLookUp(1, gcLookUp1);
                await RefreshLookUp(2, gcLookUp2);
                await RefreshLookUp(3, gcLookUp3);
                await RefreshLookUp(4, gcLookUp4);
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializePalletSettings", ex?.ToString(), ex.Message);
                    DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        #region REFRESH METHODS..............................................................................................
        /// <summary>
        /// Reloads everything, including the request object, the captions and all five grids. Any
        /// unsaved grid or caption edits are lost.
        /// </summary>
        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }
        /// <summary>
        /// Fetches the Name, Value1 and Notes columns of MBDevGenSettings into dsSettings. It then
        /// copies the matching values into the caption editors. Within each group, the key array
        /// and the control arrays are paired by index, so they must list the same count in the same
        /// order.
        /// </summary>
        public async void RefreshLabels()
        {
            try
            {
                // The wait cursor's using block spans both the awaited request and all the control
                // updates that follow it.
                using (new WaitCursor())
                {
                    dsSettings = await request.FillMobileCombobox("Name,Value1,Notes", "MBDevGenSettings");

                    string[] lookUpLabels = new string[]
                     {
                        "PalletLookUp0Label",
                        "PalletLookUp1Label",
                        "PalletLookUp2Label",
                        "PalletLookUp3Label",
                        "PalletLookUp4Label"
                     };
                    DevExpress.Xpf.Editors.TextEdit[] lbLookUps = new DevExpress.Xpf.Editors.TextEdit[]
                     {
                        lbLookUp0,
                        lbLookUp1,
                        lbLookUp2,
                        lbLookUp3,
                        lbLookUp4
                     };
                    TextBlock[] teLookUps = new TextBlock[]
                    {
                        teLookUp0,
                        teLookUp1,
                        teLookUp2 ,
                        teLookUp3 ,
                        teLookUp4 ,
                    };
                    DevExpress.Xpf.Core.DXTabItem[] tbLookUps = new DevExpress.Xpf.Core.DXTabItem[]
                    {
                        tbLookUp0,
                        tbLookUp1,
                        tbLookUp2 ,
                        tbLookUp3 ,
                        tbLookUp4 ,
                    };
                    // Each lookup caption fills three controls. The editor gets the stored value,
                    // or an empty string when there is none. The text block and tab header fall
                    // back to a generic name: if PalletLookUp2Label is missing or empty, both show
                    // "Look Up 2".
                    for (int i = 0; i < lookUpLabels.Length; i++)
                    {
                        lbLookUps[i].Text = GetSettingValue(dsSettings, lookUpLabels[i]);
                        teLookUps[i].Text = GetSettingValue(dsSettings, lookUpLabels[i], $"Look Up {i}");
                        tbLookUps[i].Header = GetSettingValue(dsSettings, lookUpLabels[i], $"Look Up {i}");
                    }

                    string[] stringLabels = new string[]
                     {
                        "PalletString0Label",
                        "PalletString1Label",
                        "PalletString2Label",
                        "PalletString3Label",
                        "PalletString4Label"
                     };
                    DevExpress.Xpf.Editors.TextEdit[] lbStrings = new DevExpress.Xpf.Editors.TextEdit[]
                     {
                        lbString0,
                        lbString1,
                        lbString2,
                        lbString3,
                        lbString4
                     };
                    // String, numeric and boolean captions only fill their editors. A missing key
                    // leaves the editor empty.
                    for (int i = 0; i < stringLabels.Length; i++)
                    {
                        lbStrings[i].Text = GetSettingValue(dsSettings, stringLabels[i]);
                    }

                    string[] numericLabels = new string[]
                     {
                        "PalletNumeric0Label",
                        "PalletNumeric1Label",
                        "PalletNumeric2Label",
                        "PalletNumeric3Label",
                        "PalletNumeric4Label"
                     };
                    DevExpress.Xpf.Editors.TextEdit[] lbNumerics = new DevExpress.Xpf.Editors.TextEdit[]
                     {
                        lbNumeric0,
                        lbNumeric1,
                        lbNumeric2,
                        lbNumeric3,
                        lbNumeric4
                     };
                    for (int i = 0; i < numericLabels.Length; i++)
                    {
                        lbNumerics[i].Text = GetSettingValue(dsSettings, numericLabels[i]);
                    }

                    string[] boolLabels = new string[]
                     {
                        "PalletBool0Label",
                        "PalletBool1Label",
                        "PalletBool2Label",
                        "PalletBool3Label",
                        "PalletBool4Label"
                     };
                    DevExpress.Xpf.Editors.TextEdit[] lbBools = new DevExpress.Xpf.Editors.TextEdit[]
                     {
                        lbBool0,
                        lbBool1,
                        lbBool2,
                        lbBool3,
                        lbBool4
                     };
                    for (int i = 0; i < boolLabels.Length; i++)
                    {
                        lbBools[i].Text = GetSettingValue(dsSettings, boolLabels[i]);
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("RefreshLabels", ex?.ToString(), ex.Message);
                    DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Searches the first table for rows whose Name equals name and returns the Value1 of the
        /// first match. If the name appears twice, the first row wins. A missing row, a null value
        /// or an empty value all give defaultValue. Any exception is logged and shown, and
        /// defaultValue is returned, so the caller always gets a string.
        /// </summary>
        private string GetSettingValue(DataSet ds, string name, string defaultValue = "")
        {
            try
            {
                // A dataset that has no tables returns the default without searching.
                if (ds?.Tables.Count == 0) return defaultValue;

                // Field<string> expects both columns to hold strings. A column of another type
                // throws, and the catch below handles it.
                var value = ds.Tables[0].AsEnumerable()
                    .Where(r => r.Field<string>("Name") == name)
                    .Select(r => r.Field<string>("Value1"))
                    .FirstOrDefault();

                return string.IsNullOrEmpty(value) ? defaultValue : value;
            }
            catch (Exception ex)
            {
                SetError.NewError("GetSettingValue", ex?.ToString(), ex.Message);
                    DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                return defaultValue;
            }
        }
        /// <summary>
        /// The clicked button's Tag must hold the grid index as text, from "0" to "4". Any other
        /// number matches no case and does nothing. A missing or non-numeric Tag throws, and the
        /// empty catch ignores it without any message.
        /// </summary>
        private async void RefreshLookUp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DevExpress.Xpf.Core.SimpleButton button = sender as DevExpress.Xpf.Core.SimpleButton;
                int id = int.Parse(button.Tag.ToString());
                switch (id)
                {
                    case 0:
                        await RefreshLookUp(0, gcLookUp0);
                        break;
                    case 1:
                        await RefreshLookUp(1, gcLookUp1);
                        break;
                    case 2:
                        await RefreshLookUp(2, gcLookUp2);
                        break;
                    case 3:
                        await RefreshLookUp(3, gcLookUp3);
                        break;
                    case 4:
                        await RefreshLookUp(4, gcLookUp4);
                        break;
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Loads the PalletLookUp rows whose IDENTIFIER equals identifier and binds the first table
        /// to grid. SaveLookUp later reads that same DataTable back from ItemsSource. The column
        /// setup expects ID, IDENTIFIER, CODE, VALUE, NOTES and ACTIVE columns; a missing one
        /// throws and is reported under a name such as "RefreshLookUp3".
        /// </summary>
        public async Task RefreshLookUp(int identifier, DevExpress.Xpf.Grid.GridControl grid)
        {
            try
            {
                using (new WaitCursor())
                {
                    // The second argument carries the table name together with its filter. For
                    // identifier 2 it reads "PalletLookUp where IDENTIFIER=2".
                    DataSet ds = await request.FillMobileCombobox("*", $"PalletLookUp where IDENTIFIER={identifier}");
                    grid.ItemsSource = ds.Tables[0];
                    // ID and IDENTIFIER are hidden and kept out of the column chooser. New rows
                    // get both values in grvLookUp_InitNewRow, not from the user.
                    grid.Columns["ID"].Visible = false;
                    grid.Columns["ID"].ShowInColumnChooser = false;
                    grid.Columns["IDENTIFIER"].Visible = false;
                    grid.Columns["IDENTIFIER"].ShowInColumnChooser = false;
                    grid.Columns["CODE"].Header = "Κωδικός";
                    grid.Columns["VALUE"].Header = "Τιμή/Αξία";
                    grid.Columns["NOTES"].Header = "Σχόλια";
                    grid.Columns["ACTIVE"].Header = "Ενεργό";
                }
            }
            catch (Exception ex)
            {
                SetError.NewError($"RefreshLookUp{identifier}", ex?.ToString(), ex.Message);
                    DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        #endregion

        #region SAVE METHODS.................................................................................................
        /// <summary>
        /// Maps the button Tag to a grid in the same way as RefreshLookUp_Click. Here, though, a
        /// failure is logged instead of silently ignored.
        /// </summary>
        private async void SaveLookUp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DevExpress.Xpf.Core.SimpleButton button = sender as DevExpress.Xpf.Core.SimpleButton;
                int id = int.Parse(button.Tag.ToString());
                switch (id)
                {
                    case 0:
                        await SaveLookUp(0, gcLookUp0);
                        break;
                    case 1:
                        await SaveLookUp(1, gcLookUp1);
                        break;
                    case 2:
                        await SaveLookUp(2, gcLookUp2);
                        break;
                    case 3:
                        await SaveLookUp(3, gcLookUp3);
                        break;
                    case 4:
                        await SaveLookUp(4, gcLookUp4);
                        break;
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("RefreshLookUp_Click", ex.ToString(), ex.Message);
            }
        }
        /// <summary>
        /// Sends the whole bound table of one grid to SavePalletLookUp after checking that every
        /// row has a CODE and a VALUE. Only a returned 1 counts as success. Both the success
        /// message and the reload in the finally block depend on it.
        /// </summary>
        public async Task SaveLookUp(int identifier, DevExpress.Xpf.Grid.GridControl grid)
        {
            int result = 0;
            string message = string.Empty;
            using (new WaitCursor())
            {
                try
                {
                    // The grid's ItemsSource must still be the DataTable that RefreshLookUp bound.
                    // Any other source makes dt null, and the catch reports the error.
                    DataTable dt = grid.ItemsSource as DataTable;
                    DataSet dsLu = new DataSet();
                    // A copy of the table, with all its rows, goes into a fresh dataset for the
                    // request. This copy is made before the rows are checked.
                    dsLu.Tables.Add(dt.Copy());
                    // VALUE is checked before CODE, and the loop stops at the first failing row.
                    // The message therefore holds exactly one warning. A row missing both reports
                    // only the missing VALUE.
                    foreach (DataRow row in dt.Rows)
                    {
                        if (string.IsNullOrEmpty(row["VALUE"].ToString()))
                        {
                            message += $"Δηλώστε Αξία σε όλες τις γραμμές!"; break;
                        }
                        if (string.IsNullOrEmpty(row["CODE"].ToString()))
                        {
                            message += $"Δηλώστε Κωδικό σε όλες τις γραμμές!"; break;
                        }
                    }
                    // An empty message means every row passed, and only then is the request sent.
                    // Otherwise the warning is shown and nothing is saved.
                    if (string.IsNullOrEmpty(message))
                    {
                        result = await request.SavePalletLookUp(dsLu);
                        if (result == 1)
                        {
                            DevExpress.Xpf.Core.DXMessageBox.Show("Οι ρυθμίσεις αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        else
                            DevExpress.Xpf.Core.DXMessageBox.Show("Οι ρυθμίσεις δεν αποθηκέυτηκαν", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                        DevExpress.Xpf.Core.DXMessageBox.Show(message, "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                        DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                finally
                {
                    // On success the grid is reloaded from the stored rows, replacing the edited
                    // table. RefreshLookUp catches its own errors, so this call does not throw out
                    // of the finally block.
                    if (result == 1) await RefreshLookUp(identifier, grid);
                }
            }
        }
        /// <summary>
        /// Builds a two-column Name/Value1 table with 20 rows: five lookup captions, then five
        /// string, five numeric and five boolean captions. It uses the same keys that RefreshLabels
        /// reads. Values come from the editors' Text, so a caption left empty is saved empty, and
        /// RefreshLabels then shows its fallback name. The Notes column is not sent.
        /// </summary>
        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            using (new WaitCursor())
            {
                try
                {
                    DataSet ds = new DataSet();
                    DataTable dt = new DataTable();
                    dt.Columns.Add("Name");
                    dt.Columns.Add("Value1");

                    string[] lookUpLabels = new string[]
                    {
                        "PalletLookUp0Label",
                        "PalletLookUp1Label",
                        "PalletLookUp2Label",
                        "PalletLookUp3Label",
                        "PalletLookUp4Label"
                    };
                    DevExpress.Xpf.Editors.TextEdit[] lbLookUps = new DevExpress.Xpf.Editors.TextEdit[]
                    {
                        lbLookUp0,
                        lbLookUp1,
                        lbLookUp2,
                        lbLookUp3,
                        lbLookUp4
                    };
                    // Lookup captions come from the editable lbLookUp fields, not from the text
                    // blocks or tab headers.
                    for (int i = 0; i < lookUpLabels.Length; i++)
                        dt.Rows.Add(new object[] { lookUpLabels[i], lbLookUps[i].Text });

                    string[] stringLabels = new string[]
                    {
                        "PalletString0Label",
                        "PalletString1Label",
                        "PalletString2Label",
                        "PalletString3Label",
                        "PalletString4Label"
                    };
                    DevExpress.Xpf.Editors.TextEdit[] lbStrings = new DevExpress.Xpf.Editors.TextEdit[]
                    {
                        lbString0,
                        lbString1,
                        lbString2,
                        lbString3,
                        lbString4
                    };
                    for (int i = 0; i < stringLabels.Length; i++)
                        dt.Rows.Add(new object[] { stringLabels[i], lbStrings[i].Text });

                    string[] numericLabels = new string[]
                    {
                        "PalletNumeric0Label",
                        "PalletNumeric1Label",
                        "PalletNumeric2Label",
                        "PalletNumeric3Label",
                        "PalletNumeric4Label"
                    };
                    DevExpress.Xpf.Editors.TextEdit[] lbNumerics = new DevExpress.Xpf.Editors.TextEdit[]
                    {
                        lbNumeric0,
                        lbNumeric1,
                        lbNumeric2,
                        lbNumeric3,
                        lbNumeric4
                    };
                    for (int i = 0; i < numericLabels.Length; i++)
                        dt.Rows.Add(new object[] { numericLabels[i], lbNumerics[i].Text });

                    string[] boolLabels = new string[]
                    {
                        "PalletBool0Label",
                        "PalletBool1Label",
                        "PalletBool2Label",
                        "PalletBool3Label",
                        "PalletBool4Label"
                    };
                    DevExpress.Xpf.Editors.TextEdit[] lbBools = new DevExpress.Xpf.Editors.TextEdit[]
                    {
                        lbBool0,
                        lbBool1,
                        lbBool2,
                        lbBool3,
                        lbBool4
                    };
                    for (int i = 0; i < boolLabels.Length; i++)
                        dt.Rows.Add(new object[] { boolLabels[i], lbBools[i].Text });

                    ds.Tables.Add(dt);

                    // A result of 1 means the settings were stored. Any other value shows the
                    // failure message and changes nothing on screen.
                    var result = await request.SaveMBSettings(ds);
                    if (result == 1)
                    {
                        DevExpress.Xpf.Core.DXMessageBox.Show("Οι ρυθμίσεις αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                        // The parent window rebuilds its pallet module only after a successful
                        // save. The captions are then reloaded, without being awaited, so the tab
                        // headers and text blocks pick up the new names.
                        parentWindow.ChangePalletModule();
                        RefreshLabels();
                    }
                    else
                    {
                        DevExpress.Xpf.Core.DXMessageBox.Show("Οι ρυθμίσεις δεν αποθηκεύτηκαν", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                        DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }
        #endregion

        #region CHANGES AND KEYBOARD EVENTS.................................................................................
        /// <summary>
        /// Gives a new row its defaults before the user edits it. The view name decides the
        /// identifier, and an unknown name leaves 0. The empty ID lets the Ctrl+Delete handler
        /// remove the row again. ACTIVE starts as true, and IDENTIFIER ties the row to this grid's
        /// list when the whole table is saved.
        /// </summary>
        private void grvLookUp_InitNewRow(object sender, DevExpress.Xpf.Grid.InitNewRowEventArgs e)
        {
            try
            {
                DevExpress.Xpf.Grid.TableView view = sender as DevExpress.Xpf.Grid.TableView;
                DevExpress.Xpf.Grid.GridControl grd = view.Grid;
                int identifier = 0;
                switch (view.Name)
                {
                    case "grvLookUp0":
                        identifier = 0;
                        break;
                    case "grvLookUp1":
                        identifier = 1;
                        break;
                    case "grvLookUp2":
                        identifier = 2;
                        break;
                    case "grvLookUp3":
                        identifier = 3;
                        break;
                    case "grvLookUp4":
                        identifier = 4;
                        break;
                }
                grd.SetCellValue(e.RowHandle, "ID", "");
                grd.SetCellValue(e.RowHandle, "ACTIVE", true);
                grd.SetCellValue(e.RowHandle, "IDENTIFIER", identifier);
            }
            catch (Exception ex)
            {
                SetError.NewError("grvLookUp0_InitNewRow", ex?.ToString(), ex.Message);
                    DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Ctrl+Delete removes the selected rows whose ID is empty or null. Rows with a non-empty
        /// ID are skipped without any message.
        /// </summary>
        private void GrvLookUp_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                {
                    if (Keyboard.IsKeyDown(Key.Delete))
                    {
                        DevExpress.Xpf.Grid.TableView tableView = sender as DevExpress.Xpf.Grid.TableView;
                        if (tableView.Grid.SelectedItems.Count > 0)
                        {
                            List<int> rowList = new List<int>(tableView.Grid.GetSelectedRowHandles());
                            // Rows are deleted from the highest handle down. That way, removing
                            // one row does not renumber the handles still waiting in the list: for
                            // selected handles 1, 3 and 4, rows 4, 3 and 1 go in that order.
                            IOrderedEnumerable<int> selectedRows = rowList.OrderByDescending(i => i);
                            foreach (int rowHandle in selectedRows)
                            {
                                if (string.IsNullOrEmpty(tableView.Grid.GetCellValue(rowHandle, "ID")?.ToString()))
                                {
                                    tableView.DeleteRow(rowHandle);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                    DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        #endregion

        /// <summary>
        /// Created by Set, and null until Set has run. It is shared by every load and save method.
        /// </summary>
        private RestRequests request;
        /// <summary>
        /// Holds the last settings fetched by RefreshLabels. Only RefreshLabels reads it, and only
        /// right after filling it.
        /// </summary>
        private DataSet dsSettings;
        //method's fileds
        private MainWindow parentWindow;
    }
}
