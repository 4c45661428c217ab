/*
 * Two WPF user controls that load a table from the REST layer into a DevExpress grid and let the
 * user drill down into detail tabs on the main window. Browsers picks its loader from Type and
 * Code: views, buckets, the sync error log, or a generic browser. It can also edit a per-Code
 * timer kept in the XML settings, and for some views and buckets it shows buttons that call the
 * back office and report the integer result. Double-clicking a row opens a DetailsBrowsers tab
 * titled after the row's key, or reselects one with that title, choosing the detail query from the
 * main window's current tab type. DetailsBrowsers loads detail rows for a Code and ID and, when
 * its Type is "1", drills one level further the same way. Both controls start loading from their
 * constructors and reload through their Refresh buttons.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using AlnoRex.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Settings;
using Oracle.DataAccess.Client;

namespace AlnoRex.Views
{
    /// <summary>
    /// Interaction logic for Browsers.xaml
    /// </summary>
    public partial class Browsers : UserControl
    {
        /// <summary>
        /// One RestRequests instance per control, reused for every load and update this control
        /// makes.
        /// </summary>
        RestRequests request;
        /// <summary>
        /// Result of the latest load; a null result makes Set show the load-failure message after
        /// the wait cursor is released.
        /// </summary>
        DataSet dsBrowser;
        DataTable Timers;
        MainWindow parentWindow;

        public virtual DataRowView Row { get; set; }
        /// <summary>
        /// Key naming the data source for the loaders and the column of the Timers settings row;
        /// its text also decides the target sent by InsertClickedButton_Click.
        /// </summary>
        String Code;
        /// <summary>
        /// "1", "2" and "3" enable the timer editor, while "Views" and "Buckets" select their own
        /// loaders. Any other value falls through to the ERRORS check or the generic browser.
        /// </summary>
        String Type;

        public Browsers(String Code, MainWindow parentWindow, String Type)
        {
            this.Code = Code;
            this.parentWindow = parentWindow;
            this.Type = Type;
            request = new RestRequests();
            InitializeComponent();
            // InitializeComponent has to run first because Set touches teTimer, lgTimers, gcItems
            // and grvRows. Set is async void, so the constructor returns before the data arrives.
            Set();
        }

        public async void Set()
        {
            try
            {
                // The timer is read from the first row of the Timers settings table, in the column
                // named by Code. A Code with no such column throws, and the catch below reports it
                // before any data is loaded.
                if (Type == "1" || Type == "2" || Type == "3")
                {
                    Timers = ReadXml.Settings.Tables["Timers"];
                    var Timer = ReadXml.Settings.Tables["Timers"].Rows[0][Code].ToString();
                    teTimer.Text = Timer;
                }
                else
                {
                    lgTimers.Visibility = Visibility.Hidden;
                }
                // The wait cursor stays up across the awaited load and the grid setup, and is
                // released when the block ends.
                using (new WaitCursor())
                {
                    if (Type == "Views")
                    {
                        dsBrowser = await request.GetView(Code, Type);
                        // The match must start after position zero, so the marker has to follow
                        // some text. "X (ITEM)" lowers to "x (item)", where "item)" is found at
                        // index 3, so checkboxes are enabled; a Code that begins with "item)"
                        // gives 0 and does not.
                        if (Code.ToLower().IndexOf("item)", StringComparison.OrdinalIgnoreCase) > 0 || Code.ToLower().IndexOf("customer)", StringComparison.OrdinalIgnoreCase) > 0 || Code.ToLower().IndexOf("supplier)", StringComparison.OrdinalIgnoreCase) > 0)
                        {
                            btnInsertChecked.Visibility = Visibility.Visible;
                            // The checkbox column fills gcItems.SelectedItems, which
                            // InsertClickedButton_Click reads.
                            grvRows.ShowCheckBoxSelectorColumn = true;
                        }
                    }
                    else if (Type == "Buckets")
                    {
                        dsBrowser = await request.GetView(Code, Type);
                        btnDelete.Visibility = Visibility.Visible;
                        btnInsert.Visibility = Visibility.Visible;
                    }

                    else if (Code.ToUpper() == "ERRORS")
                    {
                        // Reached only when Type is neither Views nor Buckets, and any casing of
                        // "errors" matches. For each error row, OUTER APPLY takes at most one
                        // active translation whose SearchText occurs in the message, with the
                        // highest Priority first and then the lowest ID. COALESCE falls back to
                        // the raw message when none matches, and rows are ordered newest first.
                        // ERROR is aliased to ERRORID, so the column rule below hides it.
                        dsBrowser = await request.FillMobileCombobox("E.Date,E.Time,E.Type,COALESCE(T.TranslatedMessage, E.ErrorMessage) AS 'Μήνυμα',ErrorMessage,ERROR AS ERRORID",
                            "MBSyncError E OUTER APPLY (SELECT TOP 1 T.TranslatedMessage FROM MBSyncErrorTranslator T WHERE T.Active = 1 AND E.ErrorMessage LIKE '%' + T.SearchText + '%' ORDER BY T.Priority DESC, T.ID) T ORDER BY E.Date DESC, E.Time DESC");
                    }
                    else
                    {
                        dsBrowser = await request.GetBrowser(Code);
                    }

                    if (dsBrowser != null)
                    {
                        // Only the first table of the returned set is bound.
                        gcItems.ItemsSource = dsBrowser.Tables[0];

                        // The test is case-sensitive: headers such as "BOID" or "ERRORID" are
                        // hidden, while "Valid" stays visible.
                        for (int i = 0; i < gcItems.Columns.Count; i++)
                        {
                            if (gcItems.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                gcItems.Columns[i].Visible = false;
                        }

                        grvRows.BestFitColumns();
                    }
                }
                // This check sits outside the using block, so the message appears after the wait
                // cursor has been released.
                if (dsBrowser == null)
                {
                    MessageBoxResult result;
                    result = DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                // Set is async void, so failures go no further than this catch, where they are
                // logged under "InitializeBrowser" and shown.
                SetError.NewError("InitializeBrowser", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        public void changeTimer(object sender, RoutedEventArgs e)
        {
            try
            {
                DataSet ds = ReadXml.Settings;
                // The text is stored unchecked, as typed, into the Code column of the first Timers
                // row, and then the whole settings DataSet is written back.
                ds.Tables["Timers"].Rows[0][Code] = teTimer.Text;
                WriteXml.WriteSettings(ds);
                DXMessageBox.Show("Οι Ρυθμίσεις Αποθηκεύτηκαν", "Επιτυχία", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception x)
            {
                DXMessageBox.Show(x.Message, "Set Connections");
                SetError.NewError("Set Timers", x?.ToString() ?? "", x.Message);
                Console.WriteLine(x);
            }
        }

        private void grvRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {
                // Uses the grid's selected row. If nothing is selected, row is null and the
                // resulting exception ends up in the catch below.
                var row = gcItems.SelectedItem as DataRowView;
                // The first column is taken as the row's key and as the suffix of the tab title.
                string Value = row.Row.ItemArray[0].ToString(); //Φιλτράρισμα
                // Branches on the main window's current tab type, not on this control's Type. "1"
                // and "DOC" open DOD_FROM_DOC with type "1", "2" and "HDOC" open HDOD_FROM_HDOC
                // with type "2", and "DOD" opens an item tab. Any other type does nothing.
                if (parentWindow.CurrentTab.Type == "1")
                {
                    // The tab, including a DetailsBrowsers that starts loading in its constructor,
                    // is built before the search. If a matching title is found, that existing tab
                    // is selected and this one is dropped.
                    var newTab = new TabModel("Παραστατικό:" + Value, DevExpress.Utils.DefaultBoolean.False, new DetailsBrowsers("DOD_FROM_DOC", Value, parentWindow, "1"), "1");
                    bool foundTab = false;
                    foreach (TabModel tab in parentWindow.Tabs)
                    {
                        // Titles are the duplicate key. Double-clicking document "105" twice
                        // selects the same tab rather than adding a second one.
                        if (tab.Title == "Παραστατικό:" + Value)
                        {
                            newTab = tab;
                            foundTab = true;
                            break;
                        }
                    }
                    if (foundTab == true)
                    {
                        parentWindow.tbcMain.SelectedItem = newTab;
                    }
                    else
                    {
                        parentWindow.Tabs.Add(newTab);
                        parentWindow.tbcMain.SelectedItem = newTab;
                    }
                }
                else if (parentWindow.CurrentTab.Type == "2")
                {
                    var newTab = new TabModel("Παραστατικό:" + Value, DevExpress.Utils.DefaultBoolean.False, new DetailsBrowsers("HDOD_FROM_HDOC", Value, parentWindow, "2"), "2");
                    bool foundTab = false;
                    foreach (TabModel tab in parentWindow.Tabs)
                    {
                        if (tab.Title == "Παραστατικό:" + Value)
                        {
                            newTab = tab;
                            foundTab = true;
                            break;
                        }
                    }
                    if (foundTab == true)
                    {
                        parentWindow.tbcMain.SelectedItem = newTab;
                    }
                    else
                    {
                        parentWindow.Tabs.Add(newTab);
                        parentWindow.tbcMain.SelectedItem = newTab;
                    }
                }
                else if (parentWindow.CurrentTab.Type == "DOC")
                {
                    TabModel newTab = new TabModel("Παραστατικό:" + Value, DevExpress.Utils.DefaultBoolean.False, new DetailsBrowsers("DOD_FROM_DOC", Value, parentWindow, "1"), "1");
                    bool foundTab = false;
                    foreach (TabModel tab in parentWindow.Tabs)
                    {
                        if (tab.Title == "Παραστατικό:" + Value)
                        {
                            newTab = tab;
                            foundTab = true;
                            break;
                        }
                    }
                    if (foundTab == true)
                    {
                        parentWindow.tbcMain.SelectedItem = newTab;
                    }
                    else
                    {
                        parentWindow.Tabs.Add(newTab);
                        parentWindow.tbcMain.SelectedItem = newTab;
                    }
                }
                else if (parentWindow.CurrentTab.Type == "DOD")
                {
                    // DOD rows carry the item key in their third column, so Value is replaced
                    // before the title is built.
                    Value = row.Row.ItemArray[2].ToString();
                    var newTab = new TabModel("Είδος:" + Value, DevExpress.Utils.DefaultBoolean.False, new DetailsBrowsers("STO_FROM_DOD", Value, parentWindow, "0"), "0");
                    bool foundTab = false;
                    foreach (TabModel tab in parentWindow.Tabs)
                    {
                        if (tab.Title == "Είδος:" + Value)
                        {
                            newTab = tab;
                            foundTab = true;
                            break;
                        }
                    }
                    if (foundTab == true)
                    {
                        parentWindow.tbcMain.SelectedItem = newTab;
                    }
                    else
                    {
                        parentWindow.Tabs.Add(newTab);
                        parentWindow.tbcMain.SelectedItem = newTab;
                    }
                }
                else if (parentWindow.CurrentTab.Type == "HDOC")
                {
                    TabModel newTab = new TabModel("Παραστατικό:" + Value, DevExpress.Utils.DefaultBoolean.False, new DetailsBrowsers("HDOD_FROM_HDOC", Value, parentWindow, "2"), "2");
                    bool foundTab = false;
                    foreach (TabModel tab in parentWindow.Tabs)
                    {
                        if (tab.Title == "Παραστατικό:" + Value)
                        {
                            newTab = tab;
                            foundTab = true;
                            break;
                        }
                    }
                    if (foundTab == true)
                    {
                        parentWindow.tbcMain.SelectedItem = newTab;
                    }
                    else
                    {
                        parentWindow.Tabs.Add(newTab);
                        parentWindow.tbcMain.SelectedItem = newTab;
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("OpenDetailsBrowser", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }

        private async void InsertButton_Click(object sender, RoutedEventArgs e)
        {
            using (new WaitCursor())
            {
                // "1" asks the back office to fill the bucket. A result of 1 counts as success and
                // any other value as failure, and the grid is reloaded afterwards either way.
                int result = await request.UpdateBackOffice(Code, Type, "1");
                if (result == 1)
                    DXMessageBox.Show("Ο κουβάς γέμισε επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                else
                    DXMessageBox.Show("Οι κουβάς δεν γέμισε", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            Set();
        }

        private async void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            using (new WaitCursor())
            {
                // "2" asks the back office to delete the bucket, with the same result handling and
                // reload as the insert button.
                int result = await request.UpdateBackOffice(Code, Type, "2");
                if (result == 1)
                    DXMessageBox.Show("Ο κουβάς διαγράφηκε επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                else
                    DXMessageBox.Show("Οι κουβάς δεν διαγράφηκε", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            Set();
        }

        public async void InsertClickedButton_Click(object sender, RoutedEventArgs e)
        {
            using (new WaitCursor())
            {
                List<string> IDLIST = new List<string>();
                foreach (DataRowView item in gcItems.SelectedItems)
                {
                    // Each checked row's BOID is wrapped in single quotes, so 42 becomes "'42'".
                    // Every selected row needs a BOID column.
                    IDLIST.Add("'" + item["BOID"].ToString() + "'");
                }
                string codeToSend = "";
                // "Item" is tested first and needs no closing parenthesis, while the customer and
                // supplier tests need ")". As in Set, a match at position zero does not count. If
                // none match, codeToSend stays empty and is still sent.
                if (Code.IndexOf("Item", StringComparison.OrdinalIgnoreCase) > 0)
                    codeToSend = "Κουβάς Ειδών";
                else if (Code.IndexOf("CUSTOMER)", StringComparison.OrdinalIgnoreCase) > 0)
                    codeToSend = "Κουβάς Πελατών";
                else if (Code.IndexOf("SUPPLIER)", StringComparison.OrdinalIgnoreCase) > 0)
                    codeToSend = "Κουβάς Προμηθευτών";

                // A result of 1 means success. The grid is not reloaded afterwards, so the checked
                // rows stay as they were.
                int result = await request.InsertClickedItems(codeToSend, IDLIST);
                if (result == 1)
                    DXMessageBox.Show("Οι επιλεγμένες γραμμές εισήχθησαν με επιτυχία", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                else
                    DXMessageBox.Show("Υπήρξε κάποιο πρόβλημα", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }

    public partial class DetailsBrowsers : UserControl
    {
        RestRequests request;
        DataSet dsDetailsBrowser;
        MainWindow parentWindow;
        String Code;
        String Type;
        /// <summary>
        /// Key of the parent row, passed with Code to GetDetailsBrowser.
        /// </summary>
        String ID;

        public DetailsBrowsers(String Code, String ID, MainWindow parentWindow, String Type)
        {
            this.parentWindow = parentWindow;
            this.Code = Code;
            this.Type = Type;
            this.ID = ID;
            request = new RestRequests();
            InitializeComponent();
            // As in Browsers, Set is async void and keeps loading after the constructor returns.
            Set();
        }

        public async void Set()
        {
            try
            {
                using (new WaitCursor())
                {
                    // There is no branching here: every detail grid comes from GetDetailsBrowser
                    // using the Code and ID given at construction.
                    dsDetailsBrowser = await request.GetDetailsBrowser(Code, ID);

                    if (dsDetailsBrowser != null)
                    {
                        gcItems.ItemsSource = dsDetailsBrowser.Tables[0];

                        // Same rule as Browsers: columns whose header contains uppercase "ID" are
                        // hidden.
                        for (int i = 0; i < gcItems.Columns.Count; i++)
                        {
                            if (gcItems.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                gcItems.Columns[i].Visible = false;
                        }

                        grvRows.BestFitColumns();
                    }
                }
                if (dsDetailsBrowser == null)
                {
                    MessageBoxResult result;
                    result = DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged under "InitializeDetailsBrowser" and shown, and they do not
                // reach the constructor.
                SetError.NewError("InitializeDetailsBrowser", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void grvRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            // Only type "1" grids drill down, to an item tab; in grids of any other type a
            // double-click does nothing.
            if (Type == "1")
            {
                try
                {
                    var row = gcItems.SelectedItem as DataRowView;
                    // The item key sits in the third column, as in the DOD branch of Browsers.
                    string Value = row.Row.ItemArray[2].ToString(); //Φιλτράρισμα

                    // The tab is built before the title search, so a duplicate title reselects the
                    // existing tab and drops this one.
                    var newTab = new TabModel("Είδος:" + Value, DevExpress.Utils.DefaultBoolean.False, new DetailsBrowsers("STO_FROM_DOD", Value, parentWindow, "0"), "0");
                    bool foundTab = false;
                    foreach (TabModel tab in parentWindow.Tabs)
                    {
                        if (tab.Title == "Είδος:" + Value)
                        {
                            newTab = tab;
                            foundTab = true;
                            break;
                        }
                    }
                    if (foundTab == true)
                    {
                        parentWindow.tbcMain.SelectedItem = newTab;
                    }
                    else
                    {
                        parentWindow.Tabs.Add(newTab);
                        parentWindow.tbcMain.SelectedItem = newTab;
                    }

                }
                catch (Exception ex)
                {
                    SetError.NewError("OpenDetailsBrowser", ex?.ToString() ?? "", ex.Message);
                    DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }
    }
}
