/*
 * Assigns a set of invoices to a single mobile user. The constructor stores the invoice IDs string
 * and starts Set, which fills cbUsers with the active users. The assign button passes that string
 * and the chosen user's ID to AssignInvoicesToUser and closes the window when the call returns 1.
 */
using DevExpress.Xpf.Core;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Models;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Windows;

namespace AlnoRexWMS.Windows
{
    /// <summary>
    /// Interaction logic for AssignInvoicesToUser.xaml
    /// </summary>
    public partial class AssignInvoicesToUser : ThemedWindow
    {
        private DataSet dsUsers;
        private Functions.RestRequests request;
        public ObservableCollection<Model> Users;

        /// <summary>
        /// Invoice IDs held as one string and forwarded unchanged to the request.
        /// </summary>
        private string invoicesIDs = "";
        public AssignInvoicesToUser(string invoicesIDs)
        {
            InitializeComponent();
            DataContext = this;
            this.invoicesIDs = invoicesIDs;
            // Not awaited, so the window opens while the users are still loading.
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
                    // Here the picker value comes from the ID column, not from UserName as in the
                    // view assignment window.
                    dsUsers = await request.FillMobileCombobox("ID,FirstName", "mbuser where active=1 order by firstname");

                    foreach (DataRow row in dsUsers.Tables[0].Rows)
                    {
                        Users.Add(new Model()
                        {
                            ID = row["ID"].ToString(),
                            Description = row["FirstName"].ToString()
                        });
                    }
                    cbUsers.ItemsSource = Users;
                    cbUsers.DisplayMember = "Description";
                    cbUsers.ValueMember = "ID";
                }
            }
            catch (Exception)
            {

            }
        }



        private async void AssignUserButton_Click(object sender, RoutedEventArgs e)
         {
            int result = 0;
            String message = String.Empty;
            using (WaitCursor waitCursor = new WaitCursor())
            {
                try
                {
                    // EditValue holds a single selected ID. With no user chosen a warning is shown
                    // and result stays 0, so the window stays open.
                    if (cbUsers.EditValue != null)
                    {
                        // EditValue is converted with ToString, so the user ID reaches the request
                        // as text.
                        result = await request.AssignInvoicesToUser(invoicesIDs, cbUsers.EditValue.ToString());
                        
                        if (result == 1)
                        {
                            DXMessageBox.Show("Τα Παραστατικά ανατέθηκαν επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                           
                        }
                        else
                            DXMessageBox.Show("Τα Παραστατικά δεν ανατέθηκαν", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else DXMessageBox.Show("Επιλέξτε Χρήστη!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                finally
                {
                    // Closing in finally ends the window after the success message. Any other
                    // result leaves it open for another try.
                    if (result == 1) this.Close();
                }
            }
        }
    }


}
