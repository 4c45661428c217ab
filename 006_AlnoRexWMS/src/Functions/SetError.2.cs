/*
 * Reports errors and writes log lines for the mobile side. NewError sends its data through
 * RestRequests.SetMobileError in fire-and-forget async methods, while NewLogLine inserts a row
 * directly over Connection.MobileConnection. All three catch every exception, write it to the
 * console and show it in a DevExpress message box instead of rethrowing it.
 */
using DevExpress.Xpf.Core;
using AlnoRexWMS.Connections;
using System;
using System.Data.SqlClient;
using System.Windows;

namespace AlnoRexWMS.Functions
{
    public class SetError
    {
        /// <summary>
        /// Because this is async void, callers cannot await it or learn its outcome. The returned
        /// count i is discarded.
        /// </summary>
        public static async void NewError(string Type, string Error, string message)
        {
            try
            {
                RestRequests request = new RestRequests();

                int i = await request.SetMobileError(Type, Error, message);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                System.Console.WriteLine(ex.StackTrace);
                DXMessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// A string argument binds to the string overload instead, so only other values come here
        /// and are turned into text with ToString. A null Error therefore throws inside the try and
        /// ends up in the message box.
        /// </summary>
        public static async void NewError(string Type, object Error, string message)
        {
            try
            {
                RestRequests request = new RestRequests();

                int i = await request.SetMobileError(Type, Error.ToString(), message);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                System.Console.WriteLine(ex.StackTrace);
                DXMessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        public static void NewLogLine(string Name, object Value, string message)
        {
            try
            {
                Connection connection = new Connection();

                using (var _connection = connection.MobileConnection())
                {
                    // VALUES fills the columns by position: an id from NEWID(), the server's
                    // current date, the time cut to whole seconds, then the three parameters.
                    // MBSyncError must have exactly these six columns in this order.
                    SqlCommand cmd = new SqlCommand
                    {
                        Connection = _connection,
                        CommandText = "Insert Into MBSyncError Values (NEWID(), CONVERT(DATE,GETDATE(),101) , CONVERT(TIME(0),GETDATE()), @Type, @Error,@message);"
                    };

                    // Name is stored with a "Log: " prefix in the type column, so rows written
                    // here can be picked out by their type.
                    cmd.Parameters.Add(new SqlParameter("@Type", "Log: " + Name));
                    cmd.Parameters.Add(new SqlParameter("@Error", Value.ToString()));
                    cmd.Parameters.Add(new SqlParameter("@message", message));

                    _connection.Open();
                    cmd.ExecuteNonQuery();
                    _connection.Close();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Console.WriteLine(ex.StackTrace);
                DXMessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
    }
}
