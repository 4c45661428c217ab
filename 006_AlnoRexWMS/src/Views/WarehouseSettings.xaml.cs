/*
 * Loads warehouse rows, branch options and back-office warehouse options into a grid and two combo
 * boxes, and saves the edited rows back as one table. Set builds fresh collections and datasets,
 * awaits each remote query in turn, and only at the end binds the results, so the grid and combos
 * are switched together. Save, refresh, the insert dialog's closing and a successful save all run
 * Set again. Double-clicking a row opens or re-selects a details tab in the parent window, using
 * the tab title as the key.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using AlnoRexWMS.Entities;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Windows;

namespace AlnoRexWMS.Views
{
    public partial class WarehouseSettings : UserControl
    {
        #region Προγεγραμενες μεταβλητες

        /// <summary>
        /// Option lists for the branch combo and the back-office warehouse combo, plus the grid
        /// rows that SaveButton_Click reads back; all are replaced on every Set call.
        /// </summary>
        private ObservableCollection<Model> BRAS { get; set; }
        private ObservableCollection<Warehouse> Wars { get; set; }
        private ObservableCollection<Model> BOWars { get; set; }
        RestRequests request;
        DataSet dsWar;
        DataSet dsBRA;
        DataSet dsBoWar;

        MainWindow parentWindow;
        /// <summary>
        /// One grid row; the same six fields become the columns of the table sent by
        /// SaveButton_Click.
        /// </summary>
        public class Warehouse
        {
            public string ID { get; set; }
            public string CODE { get; set; }
            public string NOTES { get; set; }
            public string BRAID { get; set; }
            public string BOID { get; set; }
            public bool ACTIVE { get; set; }

        }
        #endregion
        /// <summary>
        /// Set is async void, so the constructor returns before any data arrives; load errors are
        /// handled inside Set rather than thrown here.
        /// </summary>
        public WarehouseSettings(MainWindow parentWindow)
        {
            this.parentWindow = parentWindow;
            InitializeComponent();
            this.DataContext = this;
            Set();
        }

        #region Μεθοδοι

        public async void Set()
        {
            try
            {
                request = new RestRequests();
                dsWar = new DataSet();
                dsBRA = new DataSet();
                dsBoWar = new DataSet();
                var wars = new ObservableCollection<Warehouse>();
                BRAS = new ObservableCollection<Model>();
                BOWars = new ObservableCollection<Model>();
                using (new WaitCursor())
                {
                    // BRAID and BOID are upper-cased here and the combo IDs below are upper-cased
                    // too, so both sides are compared in the same case. bool.Parse throws on any
                    // ACTIVE text other than "True" or "False" (an empty or null cell gives ""),
                    // which aborts the whole load into the catch.
                    dsWar = await request.FillMobileCombobox("*", "War order by code");
                    foreach (DataRow row in dsWar.Tables[0].Rows)
                    {
                        wars.Add(new Warehouse
                        {
                            ID = row["ID"].ToString(),
                            CODE = row["CODE"].ToString(),
                            NOTES = row["NOTES"].ToString(),
                            BRAID = row["BRAID"].ToString().ToUpper(),
                            BOID = row["BOID"].ToString().ToUpper(),
                            ACTIVE = bool.Parse(row["ACTIVE"].ToString()),
                        });
                    }
                    dsBRA = await request.FillMobileCombobox("ID,Code+ ' - ' +Description as Description", "BRA");
                    foreach (DataRow row in dsBRA.Tables[0].Rows)
                    {
                        BRAS.Add(new Model { ID = row["ID"].ToString().ToUpper(), Description = row["Description"].ToString() });
                    }
                    // Reads the first row of the BackOfficeType table from the settings XML; a
                    // non-numeric value makes int.Parse throw. Values 0 and 3 query
                    // orgvw_warehouse with '+' concatenation, 2 queries z_orgvw_warehouse with
                    // '||', 4 queries z_orgvw_warehouse with '+'; any other value leaves BOWars
                    // empty.
                    var DBtype = int.Parse(Settings.ReadXml.Connection.Tables["BackOfficeType"].Rows[0]["BackOffice"].ToString());
                    if (DBtype==0 || DBtype==3)
                    {
                        dsBoWar = await request.FillBackOfficeCombobox("BOID as ID,Code+ ' - ' +NOTES as Description", "orgvw_warehouse order by code");
                        foreach (DataRow row in dsBoWar.Tables[0].Rows)
                        {
                            BOWars.Add(new Model { ID = row["ID"].ToString().ToUpper(), Description = row["Description"].ToString() });
                        }
                    }
                    else if (DBtype == 2)
                    {
                        dsBoWar = await request.FillBackOfficeCombobox("BOID as ID,Code ||' - '|| NOTES as Description", "z_orgvw_warehouse order by code");
                        foreach (DataRow row in dsBoWar.Tables[0].Rows)
                        {
                            BOWars.Add(new Model { ID = row["ID"].ToString().ToUpper(), Description = row["Description"].ToString() });
                        }
                    }
                    else if (DBtype == 4)
                    {
                        dsBoWar = await request.FillBackOfficeCombobox("BOID as ID,Code+ ' - ' +NOTES as Description", "z_orgvw_warehouse order by code");
                        foreach (DataRow row in dsBoWar.Tables[0].Rows)
                        {
                            BOWars.Add(new Model { ID = row["ID"].ToString().ToUpper(), Description = row["Description"].ToString() });
                        }
                    }
                        // Binding happens only after all queries succeed; if one throws, the
                        // controls keep their previous sources while the fields above already
                        // point to the new, partly filled collections.
                        cbBRA.ItemsSource = BRAS;
                    cbBRA.DisplayMember = "Description";
                    cbBRA.ValueMember = "ID";
                    cbBOWAR.ItemsSource = BOWars;
                    cbBOWAR.DisplayMember = "Description";
                    cbBOWAR.ValueMember = "ID";
                    // Wars is assigned only here, so if Set failed before this point on its first
                    // run, Wars is null and saving throws into its catch.
                    Wars = wars;
                    gcWar.ItemsSource = Wars;

                }



            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeWarehouseSettings", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        #endregion

        #region Events
        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }

        private void BtnInsert_Click(object sender, RoutedEventArgs e)
        {
            CreateWarehouse warehouse = new CreateWarehouse();
            // The handler reloads on Closing whether the dialog saved anything or was cancelled.
            warehouse.Closing += OnWarehouseWindowClosing;
            warehouse.ShowDialog();

        }
        public void OnWarehouseWindowClosing(object sender, CancelEventArgs e)
        {
            Set();
        }

        /// <summary>
        /// result stays 0 unless the server returns 1, which is the only value treated as success
        /// and the only one that triggers the reload at the end.
        /// </summary>
        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            string message = string.Empty;
            int result = 0;
            using (new WaitCursor())
            {
                try
                {
                    DataSet ds = new DataSet();
                    // Columns added by name only are string-typed, so ACTIVE is stored as "True"
                    // or "False".
                    DataTable dt = new DataTable();
                    dt.Columns.Add("ID");
                    dt.Columns.Add("CODE");
                    dt.Columns.Add("NOTES");
                    dt.Columns.Add("BRAID");
                    dt.Columns.Add("BOID");
                    dt.Columns.Add("ACTIVE");
                    // Validation stops at the first row missing a field and reports only that
                    // first problem; the partly filled table is then never sent. An empty Wars
                    // sends an empty table.
                    foreach (var war in Wars)
                    {
                        var dtr = dt.NewRow();
                        if (string.IsNullOrEmpty(war.CODE))
                        {
                            message = message + "Δηλώστε Κωδικό σε όλες τις αποθήκες!";
                            break;
                        }
                        if (string.IsNullOrEmpty(war.NOTES))
                        {
                            message = message + "Δηλώστε Περιγραφή σε όλες τις αποθήκες!";
                            break;
                        }
                        if (string.IsNullOrEmpty(war.BRAID))
                        {
                            message = message + "Δηλώστε Υποκατάστημα σε όλες τις αποθήκες!";
                            break;
                        }
                        if (string.IsNullOrEmpty(war.BOID))
                        {
                            message = message + "Δηλώστε Αποθήκη ERP σε όλες τις αποθήκες!";
                            break;
                        }
                        // CODE, NOTES, BRAID and BOID were already checked non-empty, so only ID
                        // can reach the null branch here, for a row that has no ID.
                        dtr["ID"] = string.IsNullOrEmpty(war.ID) ? null : war.ID;
                        dtr["CODE"] = string.IsNullOrEmpty(war.CODE) ? null : war.CODE;
                        dtr["NOTES"] = string.IsNullOrEmpty(war.NOTES) ? null : war.NOTES;
                        dtr["BRAID"] = string.IsNullOrEmpty(war.BRAID) ? null : war.BRAID;
                        dtr["BOID"] = string.IsNullOrEmpty(war.BOID) ? null : war.BOID;
                        dtr["ACTIVE"] = war.ACTIVE;
                        dt.Rows.Add(dtr);

                    }


                    ds.Tables.Add(dt);
                    if (string.IsNullOrEmpty(message))
                    {
                        result = await request.SaveWarehouse(ds);
                        if (result == 1)
                        {

                            DXMessageBox.Show("Οι ρυθμίσεις αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);

                        }
                        else
                            DXMessageBox.Show("Οι ρυθμίσεις δεν αποθηκέυτηκαν", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                        DXMessageBox.Show(message, "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                }


            }
            // Reloading happens after the using block, so this wait cursor is disposed before Set
            // starts its own.
            if (result == 1)
                Set();

        }


        private void grvRows_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {

            try
            {
                // Uses the grid's selected item, not the row from the event args; with nothing
                // selected war is null and the ID access throws into the catch.
                var war = gcWar.SelectedItem as Warehouse;
                Type type;
                string deactive = "0";

                type = typeof(WarehouseDetails);
                // Creates the details view through a constructor taking the warehouse ID and the
                // parent window. This runs even when a tab for the ID already exists, and that new
                // view is then dropped.
                object instance = Activator.CreateInstance(type, war.ID, this.parentWindow);
                TabModel tab = new TabModel("Αποθήκη:" + war.ID, DevExpress.Utils.DefaultBoolean.True, (UserControl)instance, deactive);
                bool subCounter = false;
                // Tabs are matched by title, e.g. ID 5 gives "Αποθήκη:5", so a second double-click
                // on the same warehouse re-selects its open tab instead of adding a duplicate.
                foreach (TabModel item in parentWindow.Tabs)
                {
                    if (item.Title == "Αποθήκη:" + war.ID)
                    {
                        tab = item;
                        subCounter = true;
                        break;
                    }

                }
                if (subCounter == true)
                {
                    parentWindow.tbcMain.SelectedItem = tab;
                    parentWindow.CurrentTab = tab;

                }
                else
                {
                    parentWindow.Tabs.Add(tab);
                    parentWindow.tbcMain.SelectedItem = tab;
                    parentWindow.CurrentTab = tab;

                }
            }
            catch (Exception ex)
            {
                SetError.NewError("WarRows_MouseDoubleClick", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        #endregion

    }


}
