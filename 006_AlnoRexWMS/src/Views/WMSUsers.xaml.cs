/*
 * Loads mobile users and the salesperson and user-type lookup lists through RestRequests, shows
 * them in an editable grid with two combo columns, and saves the whole list back. Set builds fresh
 * DataSets and collections on each call, fills both lookups, then binds the grid to a new Users
 * collection; the constructor and the Refresh button both call it. SaveButton_Click checks each
 * user, packs the rows into one DataTable, sends it in a single request, and reloads through Set
 * only when the server returns 1. Load errors are logged through SetError and also shown in a
 * message box.
 */
using System;
using DevExpress.Xpf.Core;
using System.Collections.ObjectModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Entities;
using DevExpress.Xpf.Grid;
using AlnoRexWMS.Models;

namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for WMSUsers.xaml
    /// </summary>
    public partial class WMSUsers : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Created again by every Set call; SaveButton_Click uses the instance left by the most
        /// recent load.
        /// </summary>
        private RestRequests request;
        private DataSet dsUsers, dsTypes, dsSlms;

        private ObservableCollection<Entities.Model> UserTypes { get; set; }
        private ObservableCollection<Entities.Model> Slms { get; set; }
        /// <summary>
        /// Replaced as a whole on each load, so grid edits that were not saved are lost on refresh.
        /// </summary>
        private ObservableCollection<User> Users { get; set; }
        public WMSUsers()
        {
            InitializeComponent();
            // Lets bindings in the XAML resolve against this control.
            DataContext = this;
            // Set is async void, so the constructor returns before any data arrives and the grid
            // stays empty until the requests finish.
            Set();
        }
        public async void Set()
        {
            try
            {
                request = new RestRequests();
                dsUsers = new DataSet();
                dsTypes = new DataSet();
                dsSlms = new DataSet();
                UserTypes = new ObservableCollection<Entities.Model>();
                Slms = new ObservableCollection<Entities.Model>();
                var users = new ObservableCollection<User>();
                // The wait cursor covers all three awaited requests and is disposed when the block
                // ends, even on an exception.
                using (new WaitCursor())
                {
                    // The first argument names the columns and the second the source with its
                    // ordering; only the first table of each result is read.
                    dsUsers = await request.FillMobileCombobox("*", "MBUser order by firstname");
                    foreach (DataRow row in dsUsers.Tables[0].Rows)
                    {
                        // Every field is copied as text; bool.Parse on Active throws for anything
                        // but True or False text, which ends the whole load in the catch below.
                        // The user type is kept both as a UserType object and as the plain
                        // MBUSerTypeID string.
                        users.Add(new User
                        {
                            ID = row["ID"].ToString(),
                            Username = row["Username"].ToString(),
                            Password = row["Password"].ToString(),
                            FullName = row["Firstname"].ToString(),
                            Email = row["Email"].ToString(),
                            SlmID = row["SlmID"].ToString(),
                            Active = bool.Parse(row["Active"].ToString()),
                            usertype = new UserType { ID = row["MBUSerTypeID"].ToString()},
                            MBUSerTypeID= row["MBUSerTypeID"].ToString()

                        });
                    }

                    
                    // Only active salespeople are requested, and their IDs are lowercased before
                    // becoming combo values.
                    dsSlms = await request.FillMobileCombobox("ID,NAME", "SLM where active=1");
                    foreach (DataRow row in dsSlms.Tables[0].Rows)
                    {
                        Slms.Add(new Entities.Model() { ID = row["ID"].ToString().ToLower(), Description = row["NAME"].ToString() });
                    }
                    
                    dsTypes = await request.FillMobileCombobox("ID,Descr", "MBUserType");
                    foreach (DataRow row in dsTypes.Tables[0].Rows)
                    {
                        UserTypes.Add(new Entities.Model() { ID = row["ID"].ToString().ToLower(), Description = row["Descr"].ToString() });
                    }

                    // Both combo columns show Description and write ID into the bound field.
                    cbSlm.ItemsSource = Slms;
                    cbSlm.DisplayMember = "Description";
                    cbSlm.ValueMember = "ID";


                    cbUserType.ItemsSource = UserTypes;
                    cbUserType.DisplayMember = "Description";
                    cbUserType.ValueMember = "ID";

                    // The grid is bound only after both lookups are filled.
                    Users = users;
                    gcUsers.ItemsSource = Users;

                }

            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeWMSUsers", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }

        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            // Stays 0 unless the server call returns 1, so the reload at the end runs only after a
            // confirmed save.
            int result = 0;
            string message = string.Empty;
            using (new WaitCursor())
            {
                try
                {
                    DataSet ds = new DataSet();
                    DataTable dt = new DataTable();
                    dt.Columns.Add("ID");
                    dt.Columns.Add("UserName");
                    dt.Columns.Add("PassWord");
                    dt.Columns.Add("FullName");
                    dt.Columns.Add("Email");
                    dt.Columns.Add("SLMID");
                    dt.Columns.Add("MBUSerTypeID");                    
                    dt.Columns.Add("Active");
                    // Validation stops at the first user missing a salesperson, username or
                    // password, and that single warning then blocks the request; rows built before
                    // the break are never sent.
                    foreach (var user in Users)
                    {
                        if (string.IsNullOrEmpty(user.SlmID))
                        {
                            message += "Δηλώστε Πωλητή σε όλους τους χρήστες!";
                            break;
                        }
                        if (string.IsNullOrEmpty(user.Username))
                        {
                            message += "Δηλώστε UserName σε όλους τους χρήστες!";
                            break;
                        }
                        if (string.IsNullOrEmpty(user.Password))
                        {
                            message += "Δηλώστε Password σε όλους τους χρήστες!";
                            break;
                        }

                        DataRow dtr = dt.NewRow();
                        // Empty strings are written as null instead of empty text.
                        dtr["ID"] = string.IsNullOrEmpty(user.ID) ? (object)null : user.ID;
                        dtr["UserName"] = string.IsNullOrEmpty(user.Username) ? (object)null : user.Username;
                        dtr["Password"] = string.IsNullOrEmpty(user.Password) ? (object)null : user.Password;
                        dtr["FullName"] = string.IsNullOrEmpty(user.FullName) ? (object)null : user.FullName;
                        dtr["Email"] = string.IsNullOrEmpty(user.Email) ? (object)null : user.Email;
                        dtr["SLMID"] = string.IsNullOrEmpty(user.SlmID) ? (object)null : user.SlmID;
                        dtr["MBUSerTypeID"] = string.IsNullOrEmpty(user.MBUSerTypeID) ? (object)null : user.MBUSerTypeID;
                        // A bool's text is never empty, so Active is always written as True or
                        // False.
                        dtr["Active"] = string.IsNullOrEmpty(user.Active.ToString()) ? (object)null : user.Active.ToString();
                        dt.Rows.Add(dtr);
                    }
                    ds.Tables.Add(dt);
                    if (string.IsNullOrEmpty(message))
                    {
                        // All users go in one request, and any result other than 1 is reported as
                        // a failure.
                        result = await request.SaveWMSUsers(ds);
                        if (result == 1)
                        {
                            DXMessageBox.Show("Οι χρήστες αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        else
                            DXMessageBox.Show("Οι χρήστες δεν αποθηκέυτηκαν", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                        DXMessageBox.Show(message, "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Error);



                }
                catch (Exception ex)
                {
                    // Save errors go to the console and a message box, not through SetError.
                    System.Console.WriteLine(ex);
                    DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            // The reload runs after the wait cursor is released, and Set then takes its own.
            if (result == 1)
                Set();
            
        }

        /// <summary>
        /// When an editor opens, gives the selected user an empty UserType if it has none; with
        /// nothing selected the null reference is caught and logged under the same name as load
        /// errors.
        /// </summary>
        private void GrvRows_ShownEditor(object sender, EditorEventArgs e)
        {
            try
            {
                var user = gcUsers.SelectedItem as User;
                if (user.usertype == null)
                {
                    user.usertype = new UserType();
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeWMSUsers", ex?.ToString() ?? "", ex.Message);
            }
        }
    }
}
