/*
 * Loads the one active quick plan and lets the user edit it as tabs. Set reads the plan, its tabs
 * and each tab's stock lines through RestRequests.FillMobileCombobox, then shows each tab as a
 * QuickPlanTab wrapped in a TabModel inside tabControl. The add, copy and delete buttons change
 * only the tabs on screen. SaveButton_Click rebuilds the whole QuickPlan tree from the current
 * tabs in their current order, sends it with SaveQuickPlan, and on success calls Set again to
 * reload. The quickPlan field carries the loaded plan's ID from load to save, and count numbers
 * the default titles of new tabs.
 */
using DevExpress.Xpf.Bars;
using AlnoRexUser.Entities;
using AlnoRexUser.Functions;
using AlnoRexWMS.Models;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using static System.Net.Mime.MediaTypeNames;

namespace AlnoRexUser.Views
{
    /// <summary>
    /// Interaction logic for QuickPlanView.xaml
    /// </summary>
    public partial class QuickPlanView : UserControl
    {
        /// <summary>
        /// Shared REST client, used both to load the plan in Set and to send it in
        /// SaveButton_Click.
        /// </summary>
        RestRequests request;
        public MainWindow parentWindow;

        /// <summary>
        /// Rises by one for every tab made by Set, copy or add, and Set never resets it. For
        /// example, loading three tabs takes it from 1 to 4, so the next added tab is titled "Tab
        /// 4".
        /// </summary>
        int count = 1;
        /// <summary>
        /// Stays null until Set finds an active plan. Save treats null as a new plan with a fresh
        /// GUID; otherwise it keeps the loaded ID and CreatedUsername.
        /// </summary>
        QuickPlan quickPlan;

        /// <summary>
        /// Set is async void, so the constructor returns before any data arrives, and the tabs
        /// appear only once its awaits complete.
        /// </summary>
        public QuickPlanView(MainWindow mainWindow)
        {
            request = new RestRequests();
            parentWindow = mainWindow;
            InitializeComponent();

            Set();
        }

        /// <summary>
        /// Rebuilds every tab from the database. It runs at construction and again after each
        /// successful save.
        /// </summary>
        public async void Set()
        {
            try
            {
                // Clearing first keeps a reload after save from adding the tabs a second time.
                tabControl.Items.Clear();

                // Only the first matching row is used. If nothing matches, quickPlan keeps its old
                // value and the tab control stays empty.
                DataSet dsQP = await request.FillMobileCombobox("*", "QuickPlan where isActive=1");
                if (dsQP != null && dsQP.Tables.Count > 0 && dsQP.Tables[0].Rows.Count > 0)
                {
                    quickPlan = new QuickPlan();
                    quickPlan.ID = dsQP.Tables[0].Rows[0]["ID"].ToString();
                    quickPlan.CreatedUsername = dsQP.Tables[0].Rows[0]["CreatedUsername"].ToString();
                    // CreatedUsername comes from the stored row, while UpdatedUsername is always
                    // the user who has the view open.
                    quickPlan.UpdatedUsername = parentWindow.currentUser.Username;
                    quickPlan.QuickPlanDs = new ObservableCollection<QuickPlanD>();

                    // Ordering by TabIndex makes the tabs appear in the order save wrote them.
                    DataSet dsQPD = await request.FillMobileCombobox("*", "QuickPlanD where QuickPlanID='" + quickPlan.ID + "' and isActive=1 order by TabIndex");
                    foreach (DataRow row in dsQPD.Tables[0].Rows)
                    {
                        QuickPlanD quickPlanD = new QuickPlanD();
                        quickPlanD.ID = row["ID"].ToString();
                        // If TabIndex is not numeric, int.Parse throws; the catch below logs the
                        // error and shows it, and no tabs are built.
                        quickPlanD.TabIndex = int.Parse(row["TabIndex"].ToString());
                        quickPlanD.TabTitle = row["TabTitle"].ToString();
                        quickPlanD.IsActive = true;
                        quickPlanD.QuickPlanDDs = new ObservableCollection<QuickPlanDD>(); ;

                        // The join with sto supplies the code and notes shown for each stock line;
                        // ordering by ItemIndex restores the saved line order.
                        DataSet dsQPDD = await request.FillMobileCombobox("QuickPlanDD.*,sto.code StoCode,sto.notes StoNotes", "QuickPlanDD inner join sto on sto.id=stoid where QuickPlanDID='" + quickPlanD.ID + "' and isActive=1 order by ItemIndex");
                        foreach (DataRow dataRow in dsQPDD.Tables[0].Rows)
                        {
                            QuickPlanDD quickPlanDD = new QuickPlanDD();
                            quickPlanDD.ID = dataRow["ID"].ToString();
                            quickPlanDD.ItemIndex = int.Parse(dataRow["ItemIndex"].ToString());
                            quickPlanDD.StoID = dataRow["StoID"].ToString();
                            quickPlanDD.StoCode = dataRow["StoCode"].ToString();
                            quickPlanDD.StoNotes = dataRow["StoNotes"].ToString();

                            quickPlanD.QuickPlanDDs.Add(quickPlanDD);
                        }

                        quickPlan.QuickPlanDs.Add(quickPlanD);
                    }

                    // The UI is built only after the whole tree has loaded, so a failed query
                    // leaves the tab control empty rather than half filled.
                    foreach (QuickPlanD quickPlanD in quickPlan.QuickPlanDs)
                    {
                        var TabType = typeof(QuickPlanTab);
                        object a = parentWindow;
                        object[] args = new object[2] { a, this };
                        // QuickPlanTab needs a constructor taking (MainWindow, QuickPlanView);
                        // without one, Activator.CreateInstance throws and the catch reports it.
                        object instance = Activator.CreateInstance(TabType, args);
                        TabModel tab = new TabModel(quickPlanD.TabTitle, DevExpress.Utils.DefaultBoolean.False, (UserControl)instance, "0");

                        QuickPlanTab quickPlanTab = tab.Content as QuickPlanTab;
                        quickPlanTab.teTitle.Text = quickPlanD.TabTitle;
                        // teID keeps the stored detail ID, so save updates this tab under the same
                        // ID instead of making a new GUID.
                        quickPlanTab.teID.Text = quickPlanD.ID;
                        foreach (QuickPlanDD quickPlanDD in quickPlanD.QuickPlanDDs)
                        {
                            // Copies of the lines carry their IDs but not ItemIndex, because save
                            // numbers lines again from their grid position.
                            quickPlanTab.lines.Add(new QuickPlanDD
                            {
                                ID = quickPlanDD.ID,
                                StoID = quickPlanDD.StoID,
                                StoCode = quickPlanDD.StoCode,
                                StoNotes = quickPlanDD.StoNotes
                            });
                        }
                        tabControl.Items.Add(tab);
                        count++;
                    }
                }
            }
            catch (Exception ex)
            {
                // The full exception text goes to the error log, and the user sees only the
                // message.
                SetError.NewError("SetQuickPlan", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Removes the selected tab from the screen only. That tab is simply left out of the tree
        /// the next save sends.
        /// </summary>
        private async void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (tabControl.Items.Count > 0)
                {
                    var resultQ = DevExpress.Xpf.Core.DXMessageBox.Show("Είστε σίγουροι;", "Διαγραφή Tab", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                    if (resultQ == MessageBoxResult.Yes)
                        tabControl.Items.Remove(tabControl.SelectedItem);
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("DeleteTabQuickPlan", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// With a tab selected, duplicates it. With no selection, it behaves like
        /// AddTabButton_Click.
        /// </summary>
        private void CopyButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                TabModel selectedTab = tabControl.SelectedItem as TabModel;

                if (selectedTab != null)
                {
                    // The new tab gets its own QuickPlanTab with the title and items of the selected
                    // tab, and an empty ID so that save gives it a fresh one.
                    QuickPlanTab sourceTab = selectedTab.Content as QuickPlanTab;
                    object copyInstance = Activator.CreateInstance(typeof(QuickPlanTab), new object[2] { parentWindow, this });
                    QuickPlanTab copyTab = (QuickPlanTab)copyInstance;
                    copyTab.teTitle.Text = sourceTab.teTitle.Text;
                    // Line IDs are left unset as well, so no line in the copy shares an ID with a
                    // line in the source.
                    foreach (QuickPlanDD line in sourceTab.lines)
                    {
                        copyTab.lines.Add(new QuickPlanDD
                        {
                            StoID = line.StoID,
                            StoCode = line.StoCode,
                            StoNotes = line.StoNotes
                        });
                    }
                    // The header reads "Tab N" from count, but teTitle keeps the source title, and
                    // teTitle is what save stores as TabTitle.
                    TabModel tab = new TabModel("Tab " + count.ToString(), DevExpress.Utils.DefaultBoolean.False, copyTab, "0");
                    tabControl.Items.Add(tab);
                    tabControl.SelectedItem = tab;
                }
                else
                {
                    var TabType = typeof(QuickPlanTab);
                    object a = parentWindow;
                    object[] args = new object[2] { a, this };
                    object instance = Activator.CreateInstance(TabType, args);
                    TabModel tab = new TabModel("Tab " + count.ToString(), DevExpress.Utils.DefaultBoolean.False, (UserControl)instance, "0");
                    tabControl.Items.Add(tab);
                    tabControl.SelectedItem = tab;
                }

                // Incremented after both branches, so copied tabs and new tabs draw from the same
                // numbering.
                count++;
            }
            catch (Exception ex)
            {
                SetError.NewError("CopyButtonQuickPlan", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Adds an empty tab with no ID, which save later gives a fresh GUID.
        /// </summary>
        private void AddTabButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var TabType = typeof(QuickPlanTab);
                object a = parentWindow;
                object[] args = new object[2] { a, this };
                object instance = Activator.CreateInstance(TabType, args);
                TabModel tab = new TabModel("Tab " + count.ToString(), DevExpress.Utils.DefaultBoolean.False, (UserControl)instance, "0");
                tabControl.Items.Add(tab);
                tabControl.SelectedItem = tab;
                count++;
            }
            catch (Exception ex)
            {
                SetError.NewError("CopyButtonQuickPlan", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Turns the on-screen tabs into a full QuickPlan tree and sends it in a single call.
        /// </summary>
        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (quickPlan == null)
                {
                    quickPlan = new QuickPlan();
                    quickPlan.ID = Guid.NewGuid().ToString();
                    quickPlan.CreatedUsername = parentWindow.currentUser.Username;
                    quickPlan.QuickPlanDs = new ObservableCollection<QuickPlanD>();
                }
                else
                {
                    // The old detail list is dropped, because the tabs on screen are now the only
                    // source of details.
                    quickPlan.QuickPlanDs.Clear();
                }

                // This local count hides the field and gives TabIndex from screen order starting
                // at zero, so three tabs are saved as 0, 1 and 2.
                int count = 0;
                foreach (TabModel tab in tabControl.Items)
                {
                    QuickPlanTab quickPlanTab = tab.Content as QuickPlanTab;

                    QuickPlanD quickPlanD = new QuickPlanD();
                    // An empty teID marks a tab that was added or copied, and only that case gets
                    // a new GUID.
                    quickPlanD.ID = string.IsNullOrEmpty(quickPlanTab.teID.Text) ? Guid.NewGuid().ToString() : quickPlanTab.teID.Text;
                    quickPlanD.QuickPlanID = quickPlan.ID;
                    quickPlanD.TabIndex = count;
                    quickPlanD.TabTitle = quickPlanTab.teTitle.Text;
                    quickPlanD.IsActive = true;
                    quickPlanD.QuickPlanDDs = new ObservableCollection<QuickPlanDD>();

                    int itemcount = 0;
                    // The grid's ItemsSource must be an ObservableCollection<QuickPlanDD>. Any
                    // other type gives null here, and the foreach then throws into the catch.
                    var items = quickPlanTab.gcItems.ItemsSource as ObservableCollection<QuickPlanDD>;
                    foreach(QuickPlanDD item in items)
                    {
                        QuickPlanDD quickPlanDD = new QuickPlanDD();
                        // New lines pass their unset ID through unchanged, and loaded lines keep
                        // their stored ID.
                        quickPlanDD.ID = item.ID;
                        quickPlanDD.QuickPlanDID = quickPlanD.ID;
                        // Like TabIndex, ItemIndex comes only from position, so reordering lines
                        // in the grid changes the stored order.
                        quickPlanDD.ItemIndex = itemcount;
                        quickPlanDD.StoID = item.StoID;
                        quickPlanDD.IsActive = true;

                        quickPlanD.QuickPlanDDs.Add(quickPlanDD);
                        itemcount++;
                    }

                    quickPlan.QuickPlanDs.Add(quickPlanD);
                    count++;
                }

                string result=await request.SaveQuickPlan(quickPlan);
                // A leading "0" means success. Otherwise everything after the first character is
                // shown, so "1Code exists" displays "Code exists".
                if (result.StartsWith("0"))
                {
                    DevExpress.Xpf.Core.DXMessageBox.Show("Επιτυχής Αποθήκευση!", "Επιτυχία", MessageBoxButton.OK, MessageBoxImage.Information);
                    // Reloading brings in the stored IDs for new tabs, so the next save updates
                    // them instead of adding them again.
                    Set();
                }
                else
                {
                    var parts = result.Split('#');
                    DevExpress.Xpf.Core.DXMessageBox.Show(result.Substring(1), "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch(Exception ex)
            {
                SetError.NewError("SaveButton_Click", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
