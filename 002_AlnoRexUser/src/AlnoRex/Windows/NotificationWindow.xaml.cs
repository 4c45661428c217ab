/*
 * Shows the current user's notifications in a grid and lets them open, mark read or delete them
 * through the REST helper held in request. Set loads the user's not-deleted rows newest first,
 * binds the first table to gcNotifications and bolds unread rows. Each action handler sends an
 * ActionNotification code (0 when a notification is shown, 1 for read all, 2 for one delete, 3 for
 * delete all) and then calls parentWindow.CheckNotifications so the main window's count stays in
 * step, before reloading, closing or updating the row. Show_Click and the double-click handler run
 * the same logic: linked document notifications open or reuse a document tab in the parent window,
 * and all others are shown in a message box.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using System;
using System.Data;
using System.Windows;
using AlnoRexUser.Entities;
using AlnoRexUser.Functions;
using AlnoRexWMS.Models;

namespace AlnoRex.Windows
{
	/// <summary>
	/// Interaction logic for NotificationWindow.xaml
	/// </summary>
	public partial class NotificationWindow : ThemedWindow
	{
		/// <summary>
		/// One REST helper, created in the constructor and reused by every load and action call.
		/// </summary>
		AlnoRexUser.Functions.RestRequests request;
        /// <summary>
        /// Holds the last loaded result; it is replaced on every Set call and is null after a
        /// failed load.
        /// </summary>
        DataSet dsNotifications;
        /// <summary>
        /// Owner window that supplies currentUser, the Tabs collection, tbcMain and
        /// CheckNotifications; every handler dereferences it, so it must be non-null.
        /// </summary>
        AlnoRexUser.MainWindow parentWindow;

        public NotificationWindow(AlnoRexUser.MainWindow parentWindow) 
        {
            this.parentWindow = parentWindow;
			request = new AlnoRexUser.Functions.RestRequests();
            InitializeComponent();
			// Set is async void, so the constructor returns before the data arrives and the grid
			// fills when the awaited request completes.
			Set();
            
        }
        public async void Set()
        {
            try
            {
                // The using block spans the await, so the wait cursor stays until the data is
                // bound or an exception leaves the block.
                using (new WaitCursor())
                {
                    dsNotifications = new DataSet();
                    
                    // The first argument is the column list and the second is the FROM/WHERE tail.
                    // Single quotes in the username are doubled, so O'Neil becomes O''Neil inside
                    // the literal, and a null username becomes an empty string.
                    dsNotifications = await request.FillMobileCombobox("Notifications.*,NotificationType.description", "Notifications inner join NotificationType on NotificationType.ID=nftypeid where ForUser='"+(parentWindow.currentUser.Username ?? "").Replace("'", "''")+"' and isdeleted=0 order by cdate desc");

                    if (dsNotifications != null)
                    {
                        // Only the first table is bound; the handlers later read its CDate,
                        // isRead, ID, linkID, description and Notification columns by name.
                        gcNotifications.ItemsSource = dsNotifications.Tables[0];

                        // Looks the column up by name, so the result must contain CDate for this
                        // line not to fail.
                        gcNotifications.Columns["CDate"].EditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings
                        {
                            DisplayFormat = "{0:dd/MM/yyyy HH:mm:ss}"
                        };

                        // Applies the predefined BoldText format to the whole row when isRead
                        // equals the text False, which marks unread notifications.
                        FormatCondition profitFormatCondition = new FormatCondition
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

                // Checked outside the using block, so the error box appears after the wait cursor
                // has been restored.
                if (dsNotifications == null)
                {
                    MessageBoxResult result = DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                // Logged under a fixed tag, then the exception message is shown to the user.
                SetError.NewError("InitializedsNotifications", ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }


        /// <summary>
        /// Deletes the selected notification with action code 2 and the row's ID. A #OK reply
        /// refreshes the main window's counter and reloads this grid.
        /// </summary>
        private async void Delete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string message = "";
                // Taken from the grid's current selection before the confirmation prompt.
                DataRowView row = (gcNotifications.SelectedItem as DataRowView);

                MessageBoxResult result = DXMessageBox.Show("Θέλετε σίγουρα να διαγράψετε το συγκεκριμένο μήνυμα;", "Διαγραφή Μηνύματος", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                if (result == MessageBoxResult.Yes)
                {
                    message = await request.ActionNotification(2, parentWindow.currentUser.Username, row["ID"].ToString());

                    // The REST call returns the literal #OK on success; any other string is shown
                    // as the failure text.
                    if (message == "#OK")
                    {
                        DXMessageBox.Show("Επιτυχής Διαγραφή!", "Επιτυχής Διαγραφή!", MessageBoxButton.OK, MessageBoxImage.Information);

                        parentWindow.CheckNotifications();
                        Set();
                    }
                    else
                    {
                        DXMessageBox.Show(message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors here are only logged, with no message box, unlike in Set.
                SetError.NewError("Notification_Delete_Click", ex.ToString(), ex.Message);
            }
        }

        /// <summary>
        /// Deletes all of the user's notifications with action code 3 and an empty ID. On success
        /// the window closes instead of reloading.
        /// </summary>
        private async void DeleteAll_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string message = "";

                MessageBoxResult result = DXMessageBox.Show("Θέλετε σίγουρα να διαγράψετε όλα σας τα μηνύματα;", "Διαγραφή Μηνυμάτων", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                if (result == MessageBoxResult.Yes)
                {
                    message = await request.ActionNotification(3, parentWindow.currentUser.Username, "");

                    if (message == "#OK")
                    {
                        DXMessageBox.Show("Επιτυχής Διαγραφή!", "Επιτυχής Διαγραφή!", MessageBoxButton.OK, MessageBoxImage.Information);

                        parentWindow.CheckNotifications();
                        this.Close();
                    }
                    else
                    {
                        DXMessageBox.Show(message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("Notification_DeleteAll_Click", ex.ToString(), ex.Message);
            }
        }

        /// <summary>
        /// Marks every notification read with action code 1. On success no information box is
        /// shown; the counter is refreshed and Set reloads the rows so the bold formatting clears.
        /// </summary>
        private async void ReadAll_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string message = "";

                MessageBoxResult result = DXMessageBox.Show("Θέλετε σίγουρα να σημάνετε αναγνωσμένα όλα σας τα μηνύματα;", "Σήμανση Μηνυμάτων ως Αναγνωσμένα", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                if (result == MessageBoxResult.Yes)
                {
                    message = await request.ActionNotification(1, parentWindow.currentUser.Username, "");

                    if (message == "#OK")
                    {

                        parentWindow.CheckNotifications();
                        Set();
                    }
                    else
                    {
                        DXMessageBox.Show(message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("Notification_ReadAll_Click", ex.ToString(), ex.Message);
            }
        }

        /// <summary>
        /// Opens the selected notification. A row with a linkID whose description matches one of
        /// the three texts in the switch opens a document view; any other row shows its
        /// Notification text. Either way action code 0 is sent with the row ID and the main counter
        /// is refreshed.
        /// </summary>
        private async void Show_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string message = "";
                DataRowView row = (gcNotifications.SelectedItem as DataRowView);

                // Both conditions are needed. The linkID feeds the view constructor and the tab
                // title, and the description picks the view type in the switch below, which has no
                // default case, so TabType would stay null for any other text.
                if (!string.IsNullOrEmpty(row["linkID"].ToString()) && (row["description"].ToString() == "Νέο Παραστατικό Πωλήσεων" || row["description"].ToString() == "Νέο Παραστατικό Ειδών" || row["description"].ToString() == "Νέο Παραστατικό Αγορών"))
                {
                    Type TabType = null;
                    object instance;
                    string ID = row["linkID"].ToString();

                    switch (row["description"].ToString())
                    {
                        case "Νέο Παραστατικό Πωλήσεων":
                            TabType = typeof(AlnoRexUser.Views.ComInvoiceDetails);
                            break;
                        case "Νέο Παραστατικό Ειδών":
                            TabType = typeof(AlnoRexUser.Views.ItemInvoiceDetails);
                            break;
                        case "Νέο Παραστατικό Αγορών":
                            TabType = typeof(AlnoRexUser.Views.ComInvoicePurchasesDetails);
                            break;

                    }

                    // Each view type is built by reflection with the same five arguments: a mode
                    // string, the document ID, null, the parent window and a flag string. Each of
                    // the three types needs a matching public constructor, or CreateInstance
                    // throws.
                    instance = Activator.CreateInstance(TabType, new object[] { "DOD_FROM_DOC", ID, null, parentWindow, "1" });
                    // The view is created before the duplicate check, so a new instance is built
                    // even when an existing tab is reused.
                    TabModel tab = new TabModel("Παραστατικό:" + ID, DevExpress.Utils.DefaultBoolean.True, (System.Windows.Controls.UserControl)instance, "1");
                    bool found = false;
                    // Tabs are matched by title, so a linkID of 42 looks for a tab titled with the
                    // prefix followed by 42. The first match replaces tab and is selected instead
                    // of adding a second tab.
                    foreach (TabModel tabmodel in parentWindow.Tabs)
                    {
                        if (tabmodel.Title == "Παραστατικό:" + ID)
                        {
                            tab = tabmodel;
                            found = true;
                            break;
                        }
                    }

                    if (found == true)
                    {
                        parentWindow.tbcMain.SelectedItem = tab;
                    }
                    else
                    {
                        parentWindow.Tabs.Add(tab);
                        parentWindow.tbcMain.SelectedItem = tab;
                    }

                    // Sent after the tab is shown; the reply is not checked, and
                    // CheckNotifications runs regardless.
                    message = await request.ActionNotification(0, parentWindow.currentUser.Username, row["ID"].ToString());

                    parentWindow.CheckNotifications();
                    // The window closes only on the document path; on the message path it stays
                    // open.
                    this.Close();
                }
                else
                {
                    DXMessageBox.Show(row["Notification"].ToString(), "Μήνυμα!", MessageBoxButton.OK, MessageBoxImage.Information);

                    message = await request.ActionNotification(0, parentWindow.currentUser.Username, row["ID"].ToString());

                    parentWindow.CheckNotifications();

                    // Updates the bound row in place instead of reloading, so the isRead rule no
                    // longer matches and the row loses its bold format.
                    row["isRead"] = "True";
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("Notification_Delete_Click", ex.ToString(), ex.Message);
            }
        }

        /// <summary>
        /// Reloads from the server; the grid is replaced once the async Set finishes.
        /// </summary>
        private void Refresh_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }

        /// <summary>
        /// Same flow as Show_Click, fired by a row double-click; it reads the grid's SelectedItem
        /// rather than anything from the event args.
        /// </summary>
        private async void GrvRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {
                string message = "";
                DataRowView row = (gcNotifications.SelectedItem as DataRowView);

                if (!string.IsNullOrEmpty(row["linkID"].ToString()) && (row["description"].ToString() == "Νέο Παραστατικό Πωλήσεων" || row["description"].ToString() == "Νέο Παραστατικό Ειδών" || row["description"].ToString() == "Νέο Παραστατικό Αγορών"))
                {

                    Type TabType = null;
                    object instance;
                    string ID = row["linkID"].ToString();

                    switch (row["description"].ToString())
                    {
                        case "Νέο Παραστατικό Πωλήσεων":
                            TabType = typeof(AlnoRexUser.Views.ComInvoiceDetails);
                            break;
                        case "Νέο Παραστατικό Ειδών":
                            TabType = typeof(AlnoRexUser.Views.ItemInvoiceDetails);
                            break;
                        case "Νέο Παραστατικό Αγορών":
                            TabType = typeof(AlnoRexUser.Views.ComInvoicePurchasesDetails);
                            break;

                    }

                    instance = Activator.CreateInstance(TabType, new object[] { "DOD_FROM_DOC", ID, null, parentWindow, "1" });
                    TabModel tab = new TabModel("Παραστατικό:" + ID, DevExpress.Utils.DefaultBoolean.True, (System.Windows.Controls.UserControl)instance, "1");
                    bool found = false;
                    foreach (TabModel tabmodel in parentWindow.Tabs)
                    {
                        if (tabmodel.Title == "Παραστατικό:" + ID)
                        {
                            tab = tabmodel;
                            found = true;
                            break;
                        }
                    }

                    if (found == true)
                    {
                        parentWindow.tbcMain.SelectedItem = tab;
                    }
                    else
                    {
                        parentWindow.Tabs.Add(tab);
                        parentWindow.tbcMain.SelectedItem = tab;
                    }

                    message = await request.ActionNotification(0, parentWindow.currentUser.Username, row["ID"].ToString());
                    
                    parentWindow.CheckNotifications();
                    this.Close();
                }
                else
                {
                    DXMessageBox.Show(row["Notification"].ToString(), "Μήνυμα!", MessageBoxButton.OK, MessageBoxImage.Information);

                    message = await request.ActionNotification(0, parentWindow.currentUser.Username, row["ID"].ToString());

                    parentWindow.CheckNotifications();

                    row["isRead"] = "True";
                }

            }
            catch (Exception ex)
            {
                // Logged under its own tag, with no message box.
                SetError.NewError("Notification_MouseDoubleClick", ex.ToString(), ex.Message);
            }
        }
    }
}
