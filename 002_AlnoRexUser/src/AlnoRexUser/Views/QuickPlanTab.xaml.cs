/*
 * Builds a list of stock items in a grid, where each line holds a generated ID plus the item's
 * stock ID, code and description. Items come from three places: the SearchItems dialog, pressing
 * Enter after typing a code or description in the grid's new-item row, and a semicolon-separated
 * CSV file. The Enter and CSV paths both end in AddItem, whose mode decides how the incoming rows
 * are read. The grid is bound once, in Set, to the lines collection, so every add or remove shows
 * without rebinding. The key and row events limit editing to the code and description columns of
 * the new-item row.
 */
using DevExpress.Xpf.Core;
using AlnoRexUser.Entities;
using AlnoRexUser.Functions;
using AlnoRexUser.Windows;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AlnoRexUser.Views
{
    /// <summary>
    /// Interaction logic for QuickPlanTab.xaml
    /// </summary>
    public partial class QuickPlanTab : UserControl
    {
        /// <summary>
        /// Read during the Enter-key search to pass the current user's username.
        /// </summary>
        public MainWindow parentWindow;
        /// <summary>
        /// Assigned in Set. Both the Enter-key search and the CSV code lookups go through this
        /// instance.
        /// </summary>
        RestRequests request;
        QuickPlanView quickPlan;
        /// <summary>
        /// Backing collection of the grid. Lines are added to and removed from here, never from the
        /// grid directly.
        /// </summary>
        public ObservableCollection<QuickPlanDD> lines;

        public QuickPlanTab(MainWindow parentWindow, QuickPlanView quickPlan)
        {
            this.quickPlan = quickPlan;
            this.parentWindow = parentWindow;
            InitializeComponent();
            // Set has to run after InitializeComponent, because it binds gcItems, which exists
            // only once the XAML has loaded.
            Set();
        }

     

        /// <summary>
        /// Creates the empty line collection, binds it to the grid and creates the request helper.
        /// Any exception is swallowed, which leaves lines or request null.
        /// </summary>
        public async void Set()
        {
            try
            {
                lines = new ObservableCollection<QuickPlanDD>();
                gcItems.ItemsSource = lines;
                request = new RestRequests();
            }
            catch (Exception)
            {
            }
        }

        private void newItemClick(object sender, RoutedEventArgs e)
        {
            // Opens the search dialog modally and hands it this tab.
            var searchWindow = new SearchItems(this);
            searchWindow.ShowDialog();
        }
        /// <summary>
        /// Merges rows into lines without duplicating a stock ID. Mode 1 takes the first row of a
        /// search result and replaces the focused line with it. Mode 2 appends every search row
        /// that is new. Any other mode treats each row's first column as an item code, fetches the
        /// item from the server and appends it.
        /// </summary>
        public async void AddItem(ObservableCollection<DataRowView> rows,int mode)
        {
            try
            {
                // Only rows[0] is used here. Extra rows in a mode-1 call are ignored.
                if (mode == 1)
                {
                    QuickPlanDD item = gcItems.GetFocusedRow() as QuickPlanDD;
                    // If any line already carries this stock ID, nothing is added or replaced.
                    QuickPlanDD existedItem = lines.Where(x => x.StoID != null && x.StoID == rows[0]["ID"].ToString()).FirstOrDefault();
                    if (existedItem == null)
                    {
                        
                        // The focused row may be the new-item row, which is not in lines, or there
                        // may be no focused row at all. Either case gives -1, so the item is
                        // appended instead of replacing a line.
                        var index = lines.IndexOf(item);
                        item = new QuickPlanDD()
                        {
                            ID = Guid.NewGuid().ToString(),
                            StoID = string.IsNullOrEmpty(rows[0]["ID"].ToString()) ? "" : rows[0]["ID"].ToString(),
                            StoCode = string.IsNullOrEmpty(rows[0]["Κωδικός"].ToString()) ? "" : rows[0]["Κωδικός"].ToString(),
                            StoNotes = string.IsNullOrEmpty(rows[0]["Περιγραφή"].ToString()) ? "" : rows[0]["Περιγραφή"].ToString(),
                          
                        };
                        if (index != -1)
                            lines[index] = item;
                        else
                            lines.Add(item);
                    }
                }
                else if (mode == 2)
                {
                    // Duplicates are checked against lines as they grow, so the same ID appearing
                    // twice in rows is added only once.
                    foreach (DataRowView row in rows)
                    {
                        bool found = false;
                        foreach (QuickPlanDD item in lines)
                        {
                            if (item.StoID == row["ID"].ToString())
                            {
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                        {
                           
                            lines.Add(new QuickPlanDD()
                            {
                                ID = Guid.NewGuid().ToString(),
                                StoID = string.IsNullOrEmpty(row["ID"].ToString()) ? "" : row["ID"].ToString(),
                                StoCode = string.IsNullOrEmpty(row["Κωδικός"].ToString()) ? "" : row["Κωδικός"].ToString(),
                                StoNotes = string.IsNullOrEmpty(row["Περιγραφή"].ToString()) ? "" : row["Περιγραφή"].ToString(),
                              
                            });
                        }
                    }
                    gcItems.ItemsSource = lines;
                }
                else
                {
                    // Each row needs its own server lookup, which is why this branch awaits inside
                    // the loop.
                    foreach (DataRowView row in rows)
                    {
                        bool found = false;
                        // Single quotes in the code are doubled so that an apostrophe stays inside
                        // the SQL string literal.
                        DataSet dsItem = await request.FillMobileCombobox("ID,CODE,Notes as Description,Price,DiscA,Active", "sto where code='"+row.Row[0].ToString().Replace("'", "''")+"'");
                        // Codes that the server does not find are skipped silently, and the rest
                        // of the rows still run.
                        if (dsItem == null || dsItem.Tables.Count == 0 || dsItem.Tables[0].Rows.Count == 0)
                            continue;
                        // The duplicate test uses the stock ID returned by the server, not the
                        // code from the row.
                        foreach (QuickPlanDD item in lines)
                        {
                            if (item.StoID == dsItem.Tables[0].Rows[0]["ID"].ToString())
                            {
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                        {
                            float Price = 0;
                            if (row.Row.Table.Columns.Count > 2)
                                Price = float.Parse(row.Row[2].ToString());
                            else
                                Price = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Price"].ToString()) ? 0 : float.Parse(dsItem.Tables[0].Rows[0]["Price"].ToString());
                            // Here an empty ID or code becomes null, whereas modes 1 and 2 use "".
                            // The null-ID filter in mode 1 therefore ignores such lines.
                            lines.Add(new QuickPlanDD()
                            {
                                ID = Guid.NewGuid().ToString(),
                                StoID = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["ID"].ToString()) ? null : dsItem.Tables[0].Rows[0]["ID"].ToString(),
                                StoCode = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["CODE"].ToString()) ? null : dsItem.Tables[0].Rows[0]["CODE"].ToString(),
                                StoNotes = string.IsNullOrEmpty(dsItem.Tables[0].Rows[0]["Description"].ToString()) ? "" : dsItem.Tables[0].Rows[0]["Description"].ToString(),
                               
                            });
                        }
                    }
                    
                }
                
      
            }
            catch (Exception ex)
            {
                // The full exception is logged first, and then only its message is shown to the
                // user.
                SetError.NewError("AddItem",ex.ToString(),ex.Message);
                DXMessageBox.Show("Αποτυχία" + Environment.NewLine + ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }

        /// <summary>
        /// Runs before the grid handles a key. Enter in the new-item row looks up what was typed,
        /// and Enter with no focused row opens the search dialog.
        /// </summary>
        private async void GrvRows_PreviewKeyDown(object sender, KeyEventArgs e)
        {

            try
            {
                QuickPlanDD item = gcItems.GetFocusedRow() as QuickPlanDD;
                if (item != null)
                {
                    var focusedView = (DevExpress.Xpf.Grid.TableView)sender;

                    // Keys are swallowed on a row with no ID unless the caret is in the code or
                    // description column. This is what keeps other columns read-only while an item
                    // is being typed.
                    if (item.ID == null && (focusedView.FocusedColumn.FieldName != "StoCode" && focusedView.FocusedColumn.FieldName != "StoNotes"))
                    {
                        e.Handled = true;
                    }

                    if (e.Key == Key.Return)
                    {

                        // Enter is acted on only in the new-item row. In existing lines it passes
                        // through.
                        if (gcItems.View.FocusedRowHandle == DevExpress.Xpf.Grid.GridControl.NewItemRowHandle && e.Key == Key.Return)
                        {
                            string code = "";
                            string descr = "";
                            // Only the column holding the caret supplies text. For example, typing
                            // A1 in the code column searches code "A1" with an empty description.
                            if (focusedView.FocusedColumn.FieldName == "StoCode")
                                code = string.IsNullOrEmpty(item.StoCode) ? "" : item.StoCode;
                            else if (focusedView.FocusedColumn.FieldName == "StoNotes")
                                descr = string.IsNullOrEmpty(item.StoNotes) ? "" : item.StoNotes;
                            // The current user's username goes along with the code and description
                            // filters.
                            DataSet ds = await request.SearchItems(code, descr,"",parentWindow.currentUser.Username,"");
                            if (ds != null)
                            {
                                // A single match is added at once through mode 1. That is why a
                                // one-element collection of its DataRowView is built.
                                if (ds.Tables[0].Rows.Count == 1)
                                {
                                    ObservableCollection<DataRowView> rows = new ObservableCollection<DataRowView>();
                                    DataRowView drv = ds.Tables[0].DefaultView[ds.Tables[0].Rows.IndexOf(ds.Tables[0].Rows[0])];
                                    rows.Add(drv);
                                    AddItem(rows,1);


                                }
                                else
                                {
                                    // With zero or several matches, the dialog is prefilled and
                                    // Search runs before ShowDialog, so the results are already
                                    // listed when it opens.
                                    var searchWindow = new SearchItems(this);
                                    searchWindow.teCode.Text = code;
                                    searchWindow.teDescr.Text = descr; 
                                    searchWindow.Search();
                                    searchWindow.ShowDialog();
                                }
                            }
                            else
                            {
                                // A null result also falls back to the prefilled dialog.
                                var searchWindow = new SearchItems(this);
                                searchWindow.teCode.Text = code;
                                searchWindow.teDescr.Text = descr; 
                                searchWindow.Search();
                                searchWindow.ShowDialog();
                            }
                        }
                    }
                }
                else if (e.Key == Key.Return)
                {
                    var searchWindow = new SearchItems(this);
                    searchWindow.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                // Failures here are only written to the console. The user sees no message.
                Console.WriteLine(ex);
            }

        }
        /// <summary>
        /// When the edit was in the new-item row, a row with no ID is dropped from lines. Edits to
        /// any existing line are rolled back.
        /// </summary>
        private void GrvRows_RowUpdated(object sender, DevExpress.Xpf.Grid.RowEventArgs e)
        {
            if (gcItems.View.FocusedRowHandle == DevExpress.Xpf.Grid.GridControl.NewItemRowHandle)
            {
                var item = e.Row as QuickPlanDD;
                if (item.ID == null)
                {
                    lines.Remove(item);
                }
            }
            else
            {
                var focusedView = (DevExpress.Xpf.Grid.TableView)sender;
                focusedView.CancelRowChanges();
            }
        }

        /// <summary>
        /// A new row starts only when the caret is in the code or description column. Elsewhere the
        /// event is marked handled.
        /// </summary>
        private void GrvRows_InitNewRow(object sender, DevExpress.Xpf.Grid.InitNewRowEventArgs e)
        {
            try
            {
                var focusedView = (DevExpress.Xpf.Grid.TableView)sender;

                if (focusedView.FocusedColumn.FieldName != "StoCode" && focusedView.FocusedColumn.FieldName != "StoNotes")
                {
                    e.Handled = true;
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        private async void SimpleButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Removes the grid's selected line. If nothing is selected, the cast yields null
                // and no line matches it.
                lines.Remove(gcItems.SelectedItem as QuickPlanDD);
                gcItems.RefreshData();
            }
            catch (Exception ex)
            {

                DXMessageBox.Show("Αποτυχία" + Environment.NewLine + ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Imports a semicolon-separated CSV whose first line holds the headers. Each data line
        /// becomes a DataTable row, and all rows go to AddItem's lookup mode.
        /// </summary>
        private void BtImportCsv_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
                openFileDialog.Filter = "CSV files (*.csv)|*.csv";
                openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                if (openFileDialog.ShowDialog() == true)
                {
                    DataTable dt = new DataTable();
                    string hdr;

                    string file2 = openFileDialog.FileName;
                    using (StreamReader Source = new StreamReader(file2, System.Text.Encoding.Default))
                    {
                        while (!Source.EndOfStream)
                        {
                            // ReadToEnd consumes the whole file, so the surrounding loop body runs
                            // once.
                            hdr = Source.ReadToEnd().ToString();

                            // Lines are split on '\n' only.
                            var rows = hdr.Split(new char[] { '\n' });
                            for (int i = 0; i < rows.Count(); i++)
                            {
                                // Blank lines after the header are skipped. The header line itself
                                // is always processed.
                                if (i > 0 && string.IsNullOrWhiteSpace(rows[i]))
                                    continue;
                                string[] columns = rows[i].Split(new char[] { ';' });
                                // The header names the columns. For example, "Code;Name;Price"
                                // gives three columns, and each later line is read by position.
                                if (i == 0)
                                {
                                    for (int x = 0; x < columns.Count(); x++)
                                    {
                                        dt.Columns.Add(columns[x]);
                                    }
                                }
                                else
                                {
                                    var newRow = dt.NewRow();
                                    for (int x = 0; x < columns.Count(); x++)
                                    {
                                        // A data line with more fields than the header has columns
                                        // throws here, which the catch below reports.
                                        newRow[x] = columns[x].ToString();
                                    }
                                    dt.Rows.Add(newRow);
                                }
                            }
                        }
                    }
                    ObservableCollection<DataRowView> rows2 = new ObservableCollection<DataRowView>();
                    foreach (DataRow item in dt.Rows)
                    {
                        // The DataTable has no sort or filter, so its default view lines up with
                        // its row order.
                        rows2.Add(dt.DefaultView[dt.Rows.IndexOf(item)]);
                    }
                    // Mode 3 looks up the first column of each row as a stock code.
                    AddItem(rows2, 3);

                }
            }
            catch (Exception ex)
            {
                // The error is logged under an import-specific label before the message box is
                // shown.
                SetError.NewError("Import Csv Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }

    }
}
