/*
 * Assigns a grid view layout to one or more mobile users. The constructor stores the invoice type
 * and layout text and starts Set, which loads the active users into the cbUsers picker. The assign
 * button then builds one row per chosen user and sends them to SaveBrowsersLayout, closing the
 * window only when that call returns 1.
 */
using DevExpress.Xpf.Core;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Windows;

namespace AlnoRexWMS.Windows
{
    /// <summary>
    /// Interaction logic for AssignInvoiceViewWindow.xaml
    /// </summary>
    public partial class AssignInvoiceViewWindow : ThemedWindow
    {
        private DataSet dsUsers;
        private Functions.RestRequests request;
        /// <summary>
        /// Layout text saved for each chosen user; an empty value is stored as null.
        /// </summary>
        private string text;
        public ObservableCollection<Model> Users;

        private string invoiceType = "";
        public AssignInvoiceViewWindow(string invoiceType, string text)
        {
            InitializeComponent();
            DataContext = this;
            this.invoiceType = invoiceType;
            this.text = text;
            // Set is async void and not awaited, so the window shows before the user list arrives.
            this.Set();
        }

        public async void Set()
        {
            try
            {
                using (WaitCursor wait = new WaitCursor())
                {
                    request = new Functions.RestRequests();
                    Users = new ObservableCollection<Model>();
                     dsUsers = await request.FillMobileCombobox("UserName,FirstName", "mbuser where active=1 order by firstname");

                    // Each user becomes a Model whose ID is the UserName column and whose
                    // Description is the FirstName column, so the picker shows first names and
                    // yields user names.
                    foreach (DataRow row in dsUsers.Tables[0].Rows)
                    {
                        Users.Add(new Model()
                        {
                            ID = row["UserName"].ToString(),
                            Description = row["FirstName"].ToString()
                        });
                    }
                    cbUsers.ItemsSource = Users;
                    cbUsers.DisplayMember = "Description";
                    cbUsers.ValueMember = "ID";
                }
            }
           catch (Exception )
            {
            }
        }



        private async void AssignUserViewButton_Click(object sender, RoutedEventArgs e)
        {
            int result = 0;
            String message = String.Empty;
            using (WaitCursor waitCursor = new WaitCursor())
            {
                try
                {
                    DataSet ds = new DataSet();
                    DataTable dt = new DataTable();
                    dt.Columns.Add("WDOTID");
                    dt.Columns.Add("USERNAME");
                    dt.Columns.Add("LAYOUT");
                    // The picker's value is read as a list of the chosen IDs. If nothing is
                    // chosen, or the value is not a List<object>, no row is built, nothing is sent
                    // and the window stays open.
                    List<object> ListofSelected = cbUsers.EditValue as List<Object>;
                    if (ListofSelected != null && ListofSelected.Count>0)
                    {
                        foreach (var selectedUser in ListofSelected)
                        {
                            DataRow dtr=dt.NewRow();
                            dtr["WDOTID"] = invoiceType;
                            dtr["USERNAME"] = selectedUser.ToString();
                            // Example: with invoice type T, empty text and users a and b chosen,
                            // the table gets the rows (T, a, null) and (T, b, null).
                            dtr["LAYOUT"] = String.IsNullOrEmpty(text)?null:text;
                            dt.Rows.Add(dtr);
                        }
                        ds.Tables.Add(dt);

                    if (String.IsNullOrEmpty(message))
                    {
                        result = await request.SaveBrowsersLayout(ds);

                        if (result == 1)
                        {
                            DXMessageBox.Show("Η προβολή ανατέθηκε επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                           
                        }
                        else
                            DXMessageBox.Show("Η προβολή δεν ανατέθηκε", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        DXMessageBox.Show(message, "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                finally
                {
                    // Runs after success, failure or exception alike, but closes the window only
                    // when the save returned 1.
                    if (result == 1) this.Close();
                }
            }
        }
    }


}
