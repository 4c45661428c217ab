/*
 * Lists quality check templates from the PPEH table in a grid and opens template details as tabs
 * in the main window. Set creates the request object and calls Search. Search loads the rows under
 * Greek column aliases, hides ID columns, formats DateTime columns and fits column widths once the
 * UI is idle. Creating a new template or double-clicking a row builds a
 * QualityCheckTemplateDetails view inside a TabModel. If the main window already has a tab with
 * the same title, that tab is selected instead of adding a new one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;

namespace AlnoRexWMS.Views
{
    public partial class QualityCheckTemplateBrowser : UserControl
    {
        /// <summary>
        /// Assigned in Set before Search runs. The refresh and search buttons reuse it.
        /// </summary>
        RestRequests request;
        private DataSet dsPPEH;
        private DataSet dsPrinters;
        private List<string> forms;
        DataSet dsViews;
        private MainWindow parentWindow;
        private DataSet dsWar;

        public QualityCheckTemplateBrowser(MainWindow parentWindow)
        {
            this.parentWindow = parentWindow;
            this.DataContext = this;
            InitializeComponent();
            dsViews = new DataSet();
            Set();

        }

        public async void Set()
        {
            try
            {
                request = new RestRequests();
                dsPPEH = new DataSet();
                Search();
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeQualityCheckTemplateBrowser", ex == null ? "" : ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        public async void Search()
        {
            try
            {
                using (WaitCursor cursor = new WaitCursor())
                {

                    dsPPEH = new DataSet();
                    // The aliases become the column names. Only ID keeps a name containing "ID",
                    // which the loop below uses to hide that column.
                    dsPPEH = await request.FillMobileCombobox("ID,Code as 'Κωδικός',Description as 'Περιγραφή',Notes as 'Σχόλια',Active as 'Ενεργό'", "PPEH");
                    if (dsPPEH != null)
                    {
                        gcPPEH.ItemsSource = dsPPEH.Tables[0];
                        // Hides every column whose caption contains "ID" and gives DateTime
                        // columns a day/month/year format with time.
                        for (int i = 0; i < gcPPEH.Columns.Count; i++)
                        {
                            if (gcPPEH.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                gcPPEH.Columns[i].Visible = false;
                            var FieldType = gcPPEH.Columns[i].FieldType.ToString();  // Εξαγωγή σε String για σύγκριση
                            if (FieldType == "System.DateTime")  // Ανίχνευση για πεδίο ημερομηνίας
                            {
                                gcPPEH.Columns[i].EditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings()
                                {
                                    DisplayFormat = "{0:dd/MM/yyyy HH:mm:ss}"  // Time format
                                };
                            }
                        }



                        // Queued at ApplicationIdle so the widths are measured after the grid has
                        // rendered the new rows.
                        this.Dispatcher.InvokeAsync((Action)(() => grvRows.BestFitColumns()), System.Windows.Threading.DispatcherPriority.ApplicationIdle);


                    }
                }
                // Checked after the using block, so the wait cursor is already released when the
                // error box appears.
                if (dsPPEH == null)
                {


                    MessageBoxResult result = DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK,
                                                                        MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {

                SetError.NewError("InitializeSearchAreas", ex == null ? "" : ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void searchClick(object sender, RoutedEventArgs e)
        {
            Search();
        }
        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Search();
        }
        private void NewQualityTemplateClick(object sender, RoutedEventArgs e)
        {
            try
            {

                // An empty ID is passed for a new template.
                var newview = new QualityCheckTemplateDetails("", parentWindow);
                // The title includes the time of day, so the lookup below finds an existing tab
                // only if another new-template tab was opened within the same second.
                string newtitle = "Νέο πρότυπο: " + DateTime.Now.ToLongTimeString();
                TabModel newtab = new TabModel(newtitle, DevExpress.Utils.DefaultBoolean.True,
                    newview, "1");
                var exist = false;
                foreach (TabModel tab in parentWindow.Tabs)
                {
                    if (tab.Title == newtitle)
                    {
                        newtab = tab;
                        exist = true;
                        break;
                    }
                }
                if (exist)
                {
                    parentWindow.tbcMain.SelectedItem = newtab;
                }
                else
                {
                    parentWindow.Tabs.Add(newtab);
                    parentWindow.tbcMain.SelectedItem = newtab;
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("OpenDetailsBrowser", ex == null ? "" : ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void GrvRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {

                // Tab titles are "Πρότυπο:" plus the row ID, so opening a template that is already
                // open selects its existing tab.
                var row = gcPPEH.SelectedItem as DataRowView;
                string id = "0";

                var newview = new QualityCheckTemplateDetails(row["ID"].ToString(), parentWindow);
                // The last argument is the fixed "0" held in id, not the row's ID.
                TabModel newtab = new TabModel("Πρότυπο:" + row["ID"].ToString(), DevExpress.Utils.DefaultBoolean.True,
                    newview, id);
                var exist = false;
                foreach (TabModel tab in parentWindow.Tabs)
                {
                    if (tab.Title == "Πρότυπο:" + row["ID"].ToString())
                    {
                        newtab = tab;
                        exist = true;
                        break;
                    }
                }
                if (exist)
                {
                    parentWindow.tbcMain.SelectedItem = newtab;
                    // Unlike the new-template path, this path also sets CurrentTab.
                    parentWindow.CurrentTab = newtab;
                }
                else
                {
                    parentWindow.Tabs.Add(newtab);
                    parentWindow.tbcMain.SelectedItem = newtab;
                    parentWindow.CurrentTab = newtab;
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("TemplateRows_MouseDoubleClick", ex == null ? "" : ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
