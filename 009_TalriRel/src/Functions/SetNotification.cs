/*
 * Inserts unread, undeleted rows into Notifications for a single user, for every active user of a
 * user type, or for every active user linked to a department. Each row stores the server time and
 * the notification text. The notification type is looked up by its description. A null or empty
 * linkID is stored as NULL. Failures are printed to the console and swallowed, so callers never
 * see them.
 */
using TalriRel.Connections;
using System;
using System.Data.SqlClient;

namespace TalriRel.Functions
{
    public class SetNotification
    {
        /// <summary>
        /// Inserts exactly one row, whether or not UserName exists.
        /// </summary>
        public static void NewNotificationForUser(string Type, string UserName, string Notification, string linkID)
        {
            try
            {
                using (SqlConnection connection = new Connection().MobileConnection())
                {
                    // If no NotificationType has that description, NFTypeID is NULL; if several
                    // do, the scalar subquery fails and the error is only printed.
                    SqlCommand command = new SqlCommand
                    {
                        Connection = connection,
                        CommandText = "Insert Into Notifications (CDate,ForUser,Notification,NFTypeID,isRead,isDeleted,linkID) Values (GETDATE(),@ForUser, @Notification, (select ID from NotificationType where Description=@Type), 0,0,@linkID)",
                        Parameters = {
                        new SqlParameter("@ForUser", UserName),
                        new SqlParameter("@Notification", Notification),
                        new SqlParameter("@Type", Type)
                    }
                    };
                    // Both null and "" become DBNull, so callers cannot store an empty link.
                    command.Parameters.Add(new SqlParameter("@linkID", (!string.IsNullOrEmpty(linkID)) ? linkID : (object)DBNull.Value));
                    connection.Open();
                    command.ExecuteNonQuery();
                    connection.Close();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Console.WriteLine(ex.StackTrace);
            }
        }
        /// <summary>
        /// Inserts one row per active user whose type matches UserType; an unknown UserType inserts
        /// nothing.
        /// </summary>
        public static void NewNotificationForUserType(string Type, string UserType, string Notification, string linkID)
        {
            try
            {
                using (SqlConnection connection = new Connection().MobileConnection())
                {
                    // The type-ID subquery must return at most one row, or SQL Server rejects the
                    // statement.
                    SqlCommand command = new SqlCommand
                    {
                        Connection = connection,
                        CommandText = "Insert Into Notifications (CDate,ForUser,Notification,NFTypeID,isRead,isDeleted,linkID)  (select GETDATE(),username, @Notification, (select ID from NotificationType where Description=@Type), 0,0,@linkID from mbuser where MBUserTypeID=(Select ID from MBUserType where DESCR=@UserType) and mbuser.active=1)",
                        Parameters = {
                        new SqlParameter("@UserType", UserType),
                        new SqlParameter("@Notification", Notification),
                        new SqlParameter("@Type", Type)
                    }
                    };
                    command.Parameters.Add(new SqlParameter("@linkID", (!string.IsNullOrEmpty(linkID)) ? linkID : (object)DBNull.Value));
                    connection.Open();
                    command.ExecuteNonQuery();
                    connection.Close();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Console.WriteLine(ex.StackTrace);
            }
        }
        /// <summary>
        /// The join inserts one row for each active link, so a user with two active links to the
        /// department gets two notifications.
        /// </summary>
        public static void NewNotificationForDepartment(string Type, string DepartmentID, string Notification, string linkID)
        {
            try
            {
                using (SqlConnection connection = new Connection().MobileConnection())
                {
                    // Both the user and the link must be active; DepartmentID is sent as a string
                    // and converted by SQL Server for the comparison.
                    SqlCommand command = new SqlCommand
                    {
                        Connection = connection,
                        CommandText = "Insert Into Notifications (CDate,ForUser,Notification,NFTypeID,isRead,isDeleted,linkID)  (select GETDATE(),username, @Notification, (select ID from NotificationType where Description=@Type), 0,0,@linkID from mbuser inner join WFLinkUsersDeparments a on a.MBUserID=mbuser.ID where a.WFDepartmentID=@DepartmentID and a.ACTIVE=1 and mbuser.active=1)",
                        Parameters = {
                        new SqlParameter("@DepartmentID", DepartmentID),
                        new SqlParameter("@Notification", Notification),
                        new SqlParameter("@Type", Type)
                    }
                    };
                    command.Parameters.Add(new SqlParameter("@linkID", (!string.IsNullOrEmpty(linkID)) ? linkID : (object)DBNull.Value));
                    connection.Open();
                    command.ExecuteNonQuery();
                    connection.Close();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Console.WriteLine(ex.StackTrace);
            }
        }
    }
}
