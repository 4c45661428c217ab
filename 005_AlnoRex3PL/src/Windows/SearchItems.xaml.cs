/*
 * A modal item picker that searches items through a REST backend and shows the results in two
 * views, a table grid and a card grid with item images. Set runs from the constructor and loads
 * the image directory and the paging-field values into cbPage. Each search fills dsItems for the
 * table and a copy, dsCardItems, for the cards, adding image bytes read from disk. The view
 * buttons flip the mode flags, OKClick gathers the selected rows from the active view into
 * SelectedStos and closes with DialogResult true.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using AlnoRex3PL.Entities;
using AlnoRex3PL.Functions;
using AlnoRexWMS.Models;
using AlnoRex3PL.Views;
using System;
using System.Data;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace AlnoRex3PL.Windows
{
    /// <summary>
    /// Interaction logic for SearchItems.xaml
    /// </summary>
    public partial class SearchItems : ThemedWindow
    {
        private RestRequests request;
        /// <summary>
        /// Result set bound to the table grid; replaced on every search.
        /// </summary>
        private DataSet dsItems;
        /// <summary>
        /// Separate copy of dsItems for the card grid, so the added Image column and card-only
        /// editor settings never touch the table grid's data.
        /// </summary>
        private DataSet dsCardItems;
        /// <summary>
        /// Rows chosen when OK is pressed, read by the caller after the dialog returns true;
        /// cleared at the start of each OK attempt.
        /// </summary>
        public List<DataRowView> SelectedStos { get; private set; } = new List<DataRowView>();
        private DepositAllotmentDetails dad;
        /// <summary>
        /// Only GridViewMode is read when collecting the selection; CardViewMode is kept as its
        /// opposite by the view buttons and Set.
        /// </summary>
        public bool GridViewMode;
        public bool CardViewMode;
        /// <summary>
        /// Folder searched by GetImage; an empty value turns off image loading in Search.
        /// </summary>
        public string imagedirectory;
        public int mode;

        /// <summary>
        /// The constructor does not await Set, so the window can open before the settings and page
        /// values arrive.
        /// </summary>
        public SearchItems(DepositAllotmentDetails dad)
        {
            this.dad = dad;
            request = new RestRequests();
            InitializeComponent();
            Set();
        }

        //Grid View
        //Initialize paging field combo
        public async void Set()
        {
            try
            {
                GridViewMode = true;
                CardViewMode = false;

                //Find paging
                DataSet dsSettings = await request.FillMobileCombobox("Name,Value1", "mbdevgensettings where name='ImagePath' or name ='ItemPagingField'");
                // Empty or missing ImagePath becomes "", which Search treats as no images.
                imagedirectory = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "ImagePath").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ?
                    ("") : (dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "ImagePath").Select(r => r.Field<string>("Value1")).FirstOrDefault());
                // Falls back to ACCOUNTINGCODEANALYTIC when ItemPagingField is empty or absent.
                string pagingfield = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "ItemPagingField").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ?
                    ("ACCOUNTINGCODEANALYTIC") : (dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "ItemPagingField").Select(r => r.Field<string>("Value1")).FirstOrDefault());


                // Lists the distinct non-null values of the configured field, sorted, and aliases
                // them to ACCOUNTINGCODEANALYTIC so the combo's member names stay fixed; e.g. a
                // field CATEGORY yields "select CATEGORY as ACCOUNTINGCODEANALYTIC ... group by
                // CATEGORY".
                DataSet dsPages = await request.FillMobileCombobox(pagingfield + " as ACCOUNTINGCODEANALYTIC", "sto where " + pagingfield + " is not null group by " + pagingfield + " order by " + pagingfield);

                if (dsPages != null)
                {
                    // With no rows the combo keeps no source and searches run with an empty page
                    // value.
                    if (dsPages.Tables[0].Rows.Count > 0)
                    {
                        cbPage.ItemsSource = dsPages.Tables[0].AsDataView();
                        cbPage.DisplayMember = "ACCOUNTINGCODEANALYTIC";
                        cbPage.ValueMember = "ACCOUNTINGCODEANALYTIC";
                    }

                }
            }
            catch (Exception e)
            {
                // As an async void method, failures here are only written to the console; the
                // window stays usable without a page list.
                Console.WriteLine(e);
            }

        }
        public async void Search()
        {
            try
            {
                using (new WaitCursor())
                {
                    dsItems = new DataSet();
                    
                    string currentusername="";
                    // Arguments are code text, description text, then the selected page value or
                    // "" when nothing is chosen; the other positions are passed empty.
                    dsItems = await request.SearchItems(teCode.Text, teDescr.Text, "", currentusername, cbPage.EditValue == null ? "" : cbPage.EditValue.ToString(), "");

                    if (dsItems != null)
                    {
                        gcItems.ItemsSource = dsItems.Tables[0];
                        for (int i = 0; i < gcItems.Columns.Count; i++)
                        {
                            // Hides every column whose header contains "ID" anywhere, e.g. both
                            // "STOID" and "ITEMID".
                            if ((gcItems.Columns[i].HeaderCaption).ToString().Contains("ID"))
                                gcItems.Columns[i].Visible = false;
                        }
                        grvRows.BestFitColumns();

                        // DataSet.Copy duplicates schema and rows, so the card view is independent
                        // of the table view's data.
                        dsCardItems = dsItems.Copy();

                        gcCardItems.ItemsSource = dsCardItems.Tables[0];
                        for (int i = 0; i < gcCardItems.Columns.Count; i++)
                        {
                            // Card view additionally hides the CODE column.
                            if ((gcCardItems.Columns[i].HeaderCaption).ToString().Contains("ID") || (gcCardItems.Columns[i].HeaderCaption).ToString() == "CODE")
                                gcCardItems.Columns[i].Visible = false;
                            else
                            {
                                // String and decimal columns get centred text editors; boolean
                                // columns get centred check boxes; other types keep default
                                // editors.
                                if (gcCardItems.Columns[i].FieldType.ToString() == "System.String" || gcCardItems.Columns[i].FieldType.ToString() == "System.Decimal")
                                {
                                    TextEditSettings settings = new TextEditSettings();

                                    settings.HorizontalContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Center;
                                    gcCardItems.Columns[i].EditSettings = settings;


                                }
                                else if (gcCardItems.Columns[i].FieldType.ToString() == "System.Boolean")
                                {
                                    CheckEditSettings settings = new CheckEditSettings();
                                    settings.HorizontalContentAlignment = DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Center;
                                    gcCardItems.Columns[i].EditSettings = settings;
                                }


                            }
                        }

                        // The Image column is added after the card grid is bound and is filled
                        // only when an image folder is set and the result has a "Κωδικός" column;
                        // otherwise it stays null for every row.
                        DataColumn imageColumn = new DataColumn("Image", typeof(Byte[]));
                        dsCardItems.Tables[0].Columns.Add(imageColumn);
                        if (!string.IsNullOrEmpty(imagedirectory))
                        {
                            if (dsCardItems.Tables[0].Columns.Contains("Κωδικός"))
                            {
                                foreach (DataRow row in dsCardItems.Tables[0].Rows)
                                {
                                    // Each row's code is the file-name stem used by GetImage; a
                                    // missing file leaves that row's image null.
                                    row["Image"] = GetImage(row["Κωδικός"].ToString());
                                }
                            }
                        }
                    }

                }


                // A null result from the request is reported with a message box rather than
                // clearing the grids.
                if (dsItems == null)
                {
                    var result = DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged through SetError under the InitializeSearchItems key and then
                // shown to the user.
                SetError.NewError("InitializeSearchItems", ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }

        //Grid View
        private void searchClick(object sender, System.Windows.RoutedEventArgs e)
        {
            Search();
        }

        /// <summary>
        /// Looks for an exact "CODE.jpg" first, then any "CODE.*.jpg"; for CODE A100 that finds
        /// "A100.jpg", else e.g. "A100.front.jpg". Returns the first match's bytes, or null when
        /// nothing matches or any step throws, such as a missing folder.
        /// </summary>
        private byte[] GetImage(string CODE)
        {
            try
            {
                var itemImagePath = string.Empty;
                var extension = string.Empty;

                itemImagePath = imagedirectory ?? "";
                extension = ".jpg";

                string[] imagepath = Directory.GetFiles(itemImagePath, CODE + ".jpg").Select(Path.GetFullPath).ToArray();

                if (imagepath.Length > 0)
                {
                    return File.ReadAllBytes(imagepath[0]);
                }
                else
                {
                    string[] imagepaths = Directory.GetFiles(itemImagePath, CODE + ".*.jpg").Select(Path.GetFullPath).ToArray();

                    if (imagepaths.Length > 0)
                    {
                        return File.ReadAllBytes(imagepaths[0]);
                    }

                    return null;

                }
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        private void GrvRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            DataRowView row = gcItems.SelectedItem as DataRowView;
        }

        //Clear Search Parameters
        private void ClearFilterClick(object sender, System.Windows.RoutedEventArgs e)
        {
            teCode.Text = "";
            teDescr.Text = "";
            // Index -1 empties the page combo, so the next search sends an empty page value.
            cbPage.SelectedIndex = -1;
        }

        //Select nothing and close window
        private void CancelClick(object sender, System.Windows.RoutedEventArgs e)
        {
            Close();
        }

        private void OKClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // Cleared first so a repeated OK after the warning does not keep rows from an earlier
            // attempt.
            SelectedStos.Clear();

            // Selection is taken only from the view currently shown.
            if (GridViewMode)
            {
                foreach (DataRowView item in gcItems.SelectedItems)
                    SelectedStos.Add(item);
            }
            else
            {
                foreach (DataRowView item in gcCardItems.SelectedItems)
                    SelectedStos.Add(item);
            }

            // With no selection the window stays open and shows a warning.
            if (SelectedStos.Count == 0)
            {
                DXMessageBox.Show("Παρακαλώ επιλέξτε είδος", "Προσοχή", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            else
            {
                // Setting DialogResult true tells the caller that SelectedStos holds the choice.
                this.DialogResult = true;
                Close();
            }
        }

        /// <summary>
        /// Visibility.Hidden keeps the other grid's layout space and data; only the mode flags
        /// decide where OK reads from.
        /// </summary>
        private void GridViewButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            gcItems.Visibility = Visibility.Visible;
            gcCardItems.Visibility = Visibility.Hidden;
            GridViewMode = true;
            CardViewMode = false;
        }

        private void CardViewButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            gcItems.Visibility = Visibility.Hidden;
            gcCardItems.Visibility = Visibility.Visible;
            GridViewMode = false;
            CardViewMode = true;
        }

        private void TeCode_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter in either search box runs the same search as the button.
            if (e.Key == Key.Return)
            {
                Search();
            }
        }

        private void TeDescr_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                Search();
            }
        }

        /// <summary>
        /// Public entry that pre-fills the code and description boxes and searches without the page
        /// filter; unlike Search(), it refreshes only the table grid and leaves the card grid and
        /// images untouched.
        /// </summary>
        public async void Search(string code, string descr)
        {
            try
            {
                using (new WaitCursor())
                {
                    dsItems = new DataSet();

                    teCode.Text = code;
                    teDescr.Text = descr;

                    // Reads back from the boxes just set, so the request matches what the user
                    // sees.
                    dsItems = await request.SearchItems(teCode.Text, teDescr.Text, "", "","","");

                    if (dsItems != null)
                    {
                        gcItems.ItemsSource = dsItems.Tables[0];
                        for (int i = 0; i < gcItems.Columns.Count; i++)
                        {
                            if ((gcItems.Columns[i].HeaderCaption).ToString().Contains("ID"))
                                gcItems.Columns[i].Visible = false;
                        }
                        grvRows.BestFitColumns();
                    }


                }
                if (dsItems == null)
                {
                    var result = DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                // Logged under the InitializeSearchItem key, separate from the parameterless
                // search.
                SetError.NewError("InitializeSearchItem", ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }

        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Any left click on a combo opens its drop-down immediately, not only a click on the
            // arrow.
            if (sender is ComboBoxEdit edit)
                edit.IsPopupOpen = true;
        }
    }
}
