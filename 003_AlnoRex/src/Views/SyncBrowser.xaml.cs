/*
 * Compares back-office records with their mobile counterparts for one table, lets the user tick
 * which records to sync and edit a few type-specific fields, then saves the whole dataset. Set
 * fetches a DataSet with "Backoffice" and "Mobile" tables for Code, adds helper columns to the
 * back-office table, copies matching mobile values into each row by BOID, and configures the grid
 * columns. The type value selects the behaviour: any integer string means a generic table,
 * "SALESMEN" adds login and user-type fields, and "PAYMENTS" adds a payment-code field with a
 * fixed lookup list. The save handler sends the same dataset instance the grid is bound to, so
 * grid edits go out directly, and then reloads.
 */
using System;
using System.Data;
using System.Linq;
using DevExpress.Utils;
using DevExpress.Xpf.Editors.Settings;
using AlnoRex.Functions;
using AlnoRexWMS.Models;
using DevExpress.Xpf.Editors;
using AlnoRexWMS.Settings;
using DevExpress.Xpf.Core;
using System.Windows;
using System.Windows.Controls;

namespace AlnoRex.Views
{
    /// <summary>
    /// Interaction logic for SyncBrowser.xaml
    /// </summary>
    public partial class SyncBrowser : UserControl
    {
        RestRequests request;
        /// <summary>
        /// Holds the dataset the grid edits in place; Save sends this exact instance, so it must be
        /// the one Set loaded last.
        /// </summary>
        DataSet dsBackOfficeTablesSyncBrowser;
        MainWindow parentWindow;
        DataTable BackOfficeTable;
        DataTable MobileTable;
        string Code;
        /// <summary>
        /// type picks the column set (an integer string, "SALESMEN" or "PAYMENTS"); visiblecolumns
        /// is a comma-separated list of header captions to leave visible.
        /// </summary>
        string type, visiblecolumns;

        public SyncBrowser(string Code, MainWindow parentWindow, string type, string visiblecolumns)
        {
            this.parentWindow = parentWindow;
            this.Code = Code;
            this.type = type;
            this.visiblecolumns = visiblecolumns;
            // request is created before Set runs, and Set is started without awaiting, so the
            // control appears before the data arrives.
            request = new RestRequests();
            InitializeComponent();
            Set();
        }

        public async void Set()
        {
            try
            {
                using (new WaitCursor())
                {
                    dsBackOfficeTablesSyncBrowser = await request.GetBackOfficeTablesSync(Code);
                    string backoffycetype = ReadXml.Connection.Tables["BackOfficeType"].Rows[0]["BackOffice"].ToString();
                    if (dsBackOfficeTablesSyncBrowser != null)
                    {
                        BackOfficeTable = dsBackOfficeTablesSyncBrowser.Tables["Backoffice"];
                        MobileTable = dsBackOfficeTablesSyncBrowser.Tables["Mobile"];

                        int n;
                        // res is true for any integer string, e.g. "12", and selects the generic
                        // branch in each of the three type checks below; a type that is neither
                        // numeric nor one of the two names gets only the common columns.
                        bool res = int.TryParse(type, out n);

                        if (res) // numeric type - other tables 
                        {
                            //NO NEW COLUMN INITIALIZATION
                        }
                        else if (type == "SALESMEN") //SALESMEN 
                        {
                            BackOfficeTable.Columns.Add("Username", typeof(string));
                            BackOfficeTable.Columns.Add("Password", typeof(string));
                            BackOfficeTable.Columns.Add("MBUserTypeID", typeof(int));
                            BackOfficeTable.Columns.Add("MobileName", typeof(string));
                            BackOfficeTable.Columns.Add("Email", typeof(string));
                        }
                        else if (type == "PAYMENTS")
                        {
                            BackOfficeTable.Columns.Add("AADECODE", typeof(string));
                        }


                        // isChecked drives the editable sync checkbox, isInMob records whether a
                        // mobile row exists at all, and ID receives the mobile row's identifier.
                        BackOfficeTable.Columns.Add("isChecked", typeof(bool)); // sync checkbox for all types 
                        BackOfficeTable.Columns.Add("isInMob", typeof(bool)); // for all types
                        BackOfficeTable.Columns.Add("ID", typeof(string)); // for all types - in DB as MOBILEID ( UNIQUEIDENTIFIER ) 


                        foreach (DataRow row in BackOfficeTable.Rows)
                        {
                            bool isSync = false;
                            bool isInMob = false;
                            if (MobileTable != null)
                            {
                                // Rows.Contains searches by primary key, so the Mobile table needs
                                // a key holding BOID values; the inner loop then finds the actual
                                // row by comparing BOID case-insensitively.
                                if (MobileTable.Rows.Contains(row["BOID"]))
                                {
                                    foreach (DataRow row2 in MobileTable.Rows)
                                    {
                                        if (row["BOID"].ToString().ToUpper().Equals(row2["BOID"].ToString().ToUpper()))
                                        {
                                            System.Console.WriteLine("ACTIVE");

                                            row["ID"] = row2["ID"]; // for all types
                                            if (res)
                                            {
                                            }
                                            else if (type == "SALESMEN")
                                            {
                                                row["MobileName"] = row2["FirstName"];
                                                row["MBUserTypeID"] = row2["MBUserTypeID"]; // required for the combobox
                                                row["Username"] = row2["Username"];
                                                row["Password"] = row2["Password"];
                                                row["Email"] = row2["Email"];
                                            }
                                            else if (type == "PAYMENTS")
                                            {
                                                row["AADECODE"] = row2["AADECODE"];
                                            }

                                            isInMob = true;

                                            // An inactive mobile row still counts as present and
                                            // still supplies its values, but it leaves isSync
                                            // false, so the box starts unticked. Example: a row
                                            // found with ACTIVE true gives isChecked true and
                                            // isInMob true; found with ACTIVE false gives false
                                            // and true; not found gives false and false.
                                            if (!(bool)row2["ACTIVE"])
                                            {
                                                break;
                                            }

                                            isSync = true;
                                            break;
                                        }
                                    }
                                }
                            }
                            row["isChecked"] = isSync;
                            row["isInMob"] = isInMob;
                        }

                        DataSet ds = ReadXml.BackOfficeTablesSync;
                        string[] visibleColumns = visiblecolumns.Split(',');

                        // The columns added above are looked up on the grid by name below, so this
                        // relies on the first table being the Backoffice table.
                        gcItems.ItemsSource = dsBackOfficeTablesSyncBrowser.Tables[0];
                        grvRows.BestFitColumns();

                        // Every column not named in visiblecolumns is hidden, with header captions
                        // matched ignoring case, so "code,name" keeps "CODE" and "Name" visible.
                        // All columns become read-only here, and later lines reopen only the
                        // fields the user should edit.
                        for (var i = 0; i < gcItems.Columns.Count; i++)
                        {
                            bool found = false;
                            for (var j = 0; j < visibleColumns.Length; j++)
                            {
                                if (string.Equals(visibleColumns[j], gcItems.Columns[i].HeaderCaption.ToString(), StringComparison.OrdinalIgnoreCase))
                                {
                                    found = true;
                                    break;
                                }
                            }
                            if (!found)
                                gcItems.Columns[i].Visible = false;
                            gcItems.Columns[i].ReadOnly = true;
                        }


                        // Bookkeeping columns are hidden even if visiblecolumns lists them, while
                        // the sync checkbox is always shown and editable whatever the list says.
                        gcItems.Columns["isInMob"].Visible = false;
                        gcItems.Columns["ID"].Visible = false;
                        gcItems.Columns["BOID"].Visible = false;
                        gcItems.Columns["isChecked"].Visible = true;
                        gcItems.Columns["isChecked"].Header = @"Συγχρονισμός";
                        gcItems.Columns["isChecked"].ReadOnly = false;

                        // Generic numeric-type tables also hide their TTSID column.
                        if (res)
                        {
                            // other tables - hiding unused columns
                            gcItems.Columns["TTSID"].Visible = false;
                        }
                        else if (type == "SALESMEN")
                        {
                            gcItems.Columns["Username"].ReadOnly = false;
                            gcItems.Columns["MobileName"].ReadOnly = false;
                            gcItems.Columns["MobileName"].Visible = true;
                            gcItems.Columns["MobileName"].Header = "Όνομα Mobile";
                            gcItems.Columns["MBUserTypeID"].Visible = true;
                            gcItems.Columns["MBUserTypeID"].Header = "Τύπος Χρήστη";
                            gcItems.Columns["MBUserTypeID"].ReadOnly = false;
                            gcItems.Columns["Password"].ReadOnly = false;
                            gcItems.Columns["Email"].ReadOnly = false;


                            var MBUserCombobox = new ComboBoxEditSettings();
                            // The user-type lookup is fetched on each load; the id is cast to int
                            // so it matches the int MBUserTypeID column copied from the mobile
                            // rows.
                            DataSet dsMBUserTypes = await request.FillMobileCombobox("cast(id as int) ID,Descr as Description", "MbuserType");
                            MBUserCombobox.ItemsSource = dsMBUserTypes.Tables[0].AsDataView();
                            MBUserCombobox.DisplayMember = "Description";
                            MBUserCombobox.ValueMember = "ID";
                            gcItems.Columns["MBUserTypeID"].EditSettings = MBUserCombobox;

                        }
                        else if (type == "PAYMENTS")
                        {
                            gcItems.Columns["AADECODE"].ReadOnly = false;
                            gcItems.Columns["AADECODE"].Visible = true;
                            gcItems.Columns["AADECODE"].Header = "Κωδικός ΑΑΔΕ";

                            DataTable dt = new DataTable();
                            dt.Columns.Add("ID", typeof(string));
                            dt.Columns.Add("Description", typeof(string));

                            // Fixed ID/description pairs for the payment-code combobox; the IDs
                            // are strings to match the string AADECODE column.
                            string[,] data = new string[,]
                            {
                                { "1", "Επαγ. Λογαριασμός Πληρωμών Ημεδαπής" },
                                { "2", "Επαγ. Λογαριασμός Πληρωμών Αλλοδαπής" },
                                { "3", "Μετρητά" },
                                { "4", "Επιταγή" },
                                { "5", "Επί Πιστώσει" },
                                { "6", "Web Banking" },
                                { "7", "POS / e-POS" },
                                { "8", "Άμεσες Πληρωμές IRIS" },
                            };

                            for (int i = 0; i < data.GetLength(0); i++)
                            {
                                DataRow dtr = dt.NewRow();
                                dtr["ID"] = data[i, 0];
                                dtr["Description"] = data[i, 1];
                                dt.Rows.Add(dtr);
                            }

                            var AADECombobox = new ComboBoxEditSettings();
                            AADECombobox.ItemsSource = dt.AsDataView();
                            AADECombobox.DisplayMember = "Description";
                            AADECombobox.ValueMember = "ID";
                            gcItems.Columns["AADECODE"].EditSettings = AADECombobox;
                        }
                    }
                }

                // This check sits outside the WaitCursor block, so the error box appears after the
                // cursor is restored; a null fetch does not reassign the grid source.
                if (dsBackOfficeTablesSyncBrowser == null)
                {
                    MessageBoxResult result = DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeSyncBrowser", ex, ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        } // EndofSet

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }

        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            int result = 0;

            // For "SALESMEN" an empty string is passed as the type argument, while every other
            // type passes its own value; the current tab's title is passed in both cases.
            if (type == "SALESMEN")
                result = await request.SaveTablesSync(parentWindow.CurrentTab.Title, dsBackOfficeTablesSyncBrowser, "");
            else
                result = await request.SaveTablesSync(parentWindow.CurrentTab.Title, dsBackOfficeTablesSyncBrowser, type);

            // Only 1 counts as success; either way Set reloads afterwards, fetching fresh data and
            // rebuilding the columns.
            if (result == 1)
            {
                MessageBoxResult message = DXMessageBox.Show("Αποθηκεύτηκαν οι αλλαγές!", "Επιτυχία", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            else
            {
                MessageBoxResult message = DXMessageBox.Show("Οι αλλαγές δεν αποθηκεύτηκαν!", "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            Set();
        }
    }
}
