/*
 * Lists the current user's undeleted notifications in a grid, newest first, and lets the user
 * open, delete or mark them read through one shared RestRequests instance. Set loads the rows with
 * a joined query and shows unread rows in bold. Each action handler sends a numbered action code
 * with the user name and, when one row is involved, that row's ID. On an "#OK" reply it asks the
 * main window to recheck notifications, then reloads the grid or closes the window. The parent
 * MainWindow supplies the current user and receives that callback.
 */
using DevExpress.Xpf.Grid;
using AlnoRex3PL.Functions;
using System;
using System.Windows;

namespace AlnoRex3PL.Windows
{
    /// <summary>
    /// Interaction logic for NotificationWindow.xaml
    /// </summary>
    public partial class NotificationWindow
    {   
        /// <summary>
        /// Created once in the constructor and reused by the load and by every action handler.
        /// </summary>
        RestRequests request;
        /// <summary>
        /// Holds the last loaded result; its first table is the grid's item source, so edits made
        /// to its rows show in the grid at once.
        /// </summary>
        System.Data.DataSet dsNotifications;
        /// <summary>
        /// Supplies currentUser.Username for the query and actions, and CheckNotifications after
        /// each change.
        /// </summary>
        MainWindow parentWindow;

        public NotificationWindow(MainWindow parentWindow)
        {
            this.parentWindow = parentWindow;
            // Must exist before Set runs, since Set uses it straight away.
            request = new RestRequests();
            InitializeComponent();
            // Set is async void, so the constructor returns before the data arrives and the grid
            // fills when the awaited request completes.
            Set();
        }

        public async void Set()
        {
            try
            {
                using (new AlnoRexWMS.Models.WaitCursor())
                {
                    dsNotifications = new System.Data.DataSet();
                    // A null user name becomes an empty string, and each single quote is doubled
                    // so a quote in the name does not end the SQL literal built on the next line;
                    // for example O'Neil becomes O''Neil.
                    string username = (parentWindow.currentUser.Username ?? "").Replace("'", "''");
                    // The first argument is the column list and the second the FROM text with its
                    // WHERE and ORDER BY, limiting rows to this user with isdeleted 0, newest
                    // cdate first.
                    dsNotifications = await request.FillMobileCombobox("Notifications.*,NotificationType.description", "Notifications inner join NotificationType on NotificationType.ID=nftypeid where ForUser='" + username + "' and isdeleted=0 order by cdate desc");
                    if (dsNotifications != null)
                    {
                        gcNotifications.ItemsSource = dsNotifications.Tables[0];
                        // Shows CDate as day/month/year with 24-hour time to the second.
                        gcNotifications.Columns["CDate"].EditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings() { DisplayFormat = "{0:dd/MM/yyyy HH:mm:ss}" };
                        // Any row whose isRead compares equal to the text False is drawn in bold,
                        // which marks unread notifications.
                        FormatCondition profitFormatCondition = new FormatCondition()
                        {
                            ValueRule = DevExpress.Xpf.Core.ConditionalFormatting.ConditionRule.Equal,
                            ApplyToRow = true,
                            Value1 = "False",
                            Value2 = "",
                            FieldName = "isRead",
                            PredefinedFormatName = "BoldText"
                        };
                        grvRows.FormatConditions.Add(profitFormatCondition);
                    }
                }
                // Checked after the using block so the wait cursor is already restored when the
                // error box appears.
                if (dsNotifications == null)
                {
                    var messageResult = DevExpress.Xpf.Core.DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                // Logs the full exception text under this tag before the message is shown.
                SetError.NewError("InitializedsNotifications", ex.ToString(), ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private async void Delete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string message = "";
                // The selected grid row; its ID column identifies the notification sent to the
                // server.
                System.Data.DataRowView row = gcNotifications.SelectedItem as System.Data.DataRowView;              
                MessageBoxResult result = DevExpress.Xpf.Core.DXMessageBox.Show("Θέλετε σίγουρα να διαγράψετε το συγκεκριμένο μήνυμα;", "Διαγραφή Μηνύματος", MessageBoxButton.YesNo ,MessageBoxImage.Warning);
                if (result == MessageBoxResult.Yes)
                {
                    // Action code 2 with the row's ID; the reply is either "#OK" or a text that is
                    // shown to the user as the failure reason.
                    message = await request.ActionNotification(2, parentWindow.currentUser.Username, row["ID"].ToString());
                    if (message == "#OK")
                    {
                        DevExpress.Xpf.Core.DXMessageBox.Show("Επιτυχής Διαγραφή!", "Επιτυχής Διαγραφή!", MessageBoxButton.OK, MessageBoxImage.Information);
                        // The main window recounts notifications, then the grid is reloaded so the
                        // list matches the server.
                        parentWindow.CheckNotifications();
                        Set();
                    }
                    else
                    {
                        DevExpress.Xpf.Core.DXMessageBox.Show(message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures in this handler are only logged; no message box is shown.
                SetError.NewError("Notification_Delete_Click", ex.ToString(), ex.Message);
            }
        }

        private async void DeleteAll_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string message = "";
                MessageBoxResult result = DevExpress.Xpf.Core.DXMessageBox.Show("Θέλετε σίγουρα να διαγράψετε όλα σας τα μηνύματα;", "Διαγραφή Μηνυμάτων", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                if (result == MessageBoxResult.Yes)
                {
                    // Action code 3 with an empty ID, applying to the user's notifications as a
                    // whole rather than one row.
                    message = await request.ActionNotification(3, parentWindow.currentUser.Username, "");
                    if (message == "#OK")
                    {
                        DevExpress.Xpf.Core.DXMessageBox.Show("Επιτυχής Διαγραφή!", "Επιτυχής Διαγραφή!", MessageBoxButton.OK, MessageBoxImage.Information);
                        parentWindow.CheckNotifications();
                        // Closes the window instead of reloading the grid.
                        Close();
                    }
                    else
                    {
                        DevExpress.Xpf.Core.DXMessageBox.Show(message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("Notification_DeleteAll_Click", ex.ToString(), ex.Message);
            }
        }
        private async void ReadAll_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string message = "";
                MessageBoxResult result = DevExpress.Xpf.Core.DXMessageBox.Show("Θέλετε σίγουρα να σημάνετε αναγνωσμένα όλα σας τα μηνύματα;", "Σήμανση Μηνυμάτων ως Αναγνωσμένα", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                if (result == MessageBoxResult.Yes)
                {
                    // Action code 1 with an empty ID; no success box is shown, and the reload
                    // takes the read state from the server.
                    message = await request.ActionNotification(1, parentWindow.currentUser.Username, "");
                    if (message == "#OK")
                    {
                        parentWindow.CheckNotifications();
                        Set();
                    }
                    else
                    {
                        DevExpress.Xpf.Core.DXMessageBox.Show(message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("Notification_ReadAll_Click", ex.ToString(), ex.Message);
            }
        }

        private async void Show_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string message = "";
                System.Data.DataRowView row = gcNotifications.SelectedItem as System.Data.DataRowView;
                if (!string.IsNullOrEmpty(row["linkID"].ToString()) && row["description"].ToString() == "Νέο Παραστατικό WMS")
                {
                }
                else
                {
                    // Any notification without a linkID, or with a different type description, has
                    // its text shown, then action code 0 is sent for its ID; the reply is not
                    // checked.
                    DevExpress.Xpf.Core.DXMessageBox.Show(row["Notification"].ToString(), "Μήνυμα!", MessageBoxButton.OK, MessageBoxImage.Information);
                    message = await request.ActionNotification(0, parentWindow.currentUser.Username, row["ID"].ToString());
                    parentWindow.CheckNotifications();
                    // Setting isRead to "True" on the loaded row updates the grid at once, so the
                    // bold rule stops matching without a reload.
                    row["isRead"] = "True";
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("Notification_Delete_Click", ex.ToString(), ex.Message);
            }
        }

        private void Refresh_Click(object sender, RoutedEventArgs e)
        {
            // Reloads the whole list from the server.
            Set();
        }

        private async void GrvRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {
                string message = "";
                System.Data.DataRowView row = gcNotifications.SelectedItem as System.Data.DataRowView;
                // A notification with a linkID and exactly this type description only closes the
                // window; other rows are shown and marked as in Show_Click.
                if (!string.IsNullOrEmpty(row["linkID"].ToString()) && row["description"].ToString() == "Νέο Παραστατικό WMS")
                {
                    Close();
                }
                else
                {
                    DevExpress.Xpf.Core.DXMessageBox.Show(row["Notification"].ToString(), "Μήνυμα!", MessageBoxButton.OK, MessageBoxImage.Information);
                    message = await request.ActionNotification(0, parentWindow.currentUser.Username, row["ID"].ToString());
                    parentWindow.CheckNotifications();
                    row["isRead"] = "True";
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("Notification_MouseDoubleClick", ex.ToString(), ex.Message);
            }
        }

    }
}
