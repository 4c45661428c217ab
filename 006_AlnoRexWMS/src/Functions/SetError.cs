/*
 * Reports errors and log lines to a mobile-side error store. The two NewError overloads forward
 * through RestRequests.SetMobileError, while NewLogLine inserts directly into the MBSyncError
 * table over SQL. Any failure while reporting is printed and shown in a DevExpress message box
 * rather than rethrown.
 */
using DevExpress.Xpf.Core;
using System;
using System.Data.SqlClient;
using System.Windows;

namespace AlnoRexWMS.Functions
{
    public class SetError
    {
        /// <summary>
        /// async void, so callers cannot await the report or catch its errors. A new RestRequests
        /// is created for each call, and the count it returns is discarded.
        /// </summary>
        public static async void NewError(String Type, String Error, String message)
        {
            try
            {
                RestRequests request = new RestRequests();

                int i = await request.SetMobileError(Type, Error, message);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Console.WriteLine(ex.StackTrace);

                DXMessageBox.Show($"{ex.Message}", $"Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Otherwise the same as the string overload. A null Error throws on ToString inside the
        /// try, which ends in the message box.
        /// </summary>
        public static async void NewError(String Type, object Error, String message)
        {
            try
            {
                RestRequests request = new RestRequests();

                int i = await request.SetMobileError(Type, Error.ToString(), message);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Console.WriteLine(ex.StackTrace);

                DXMessageBox.Show($"{ex.Message}", $"Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        public static void NewLogLine(String Name, object Value, String message)
        {
            try
            {
                using (SqlConnection cn = new Connections.Connection().MobileConnection())
                {

                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = cn;
                    // NEWID supplies the key and the server clock supplies the date and time. The
                    // insert has no column list, so it relies on the table's column order.
                    cmd.CommandText = $"Insert Into MBSyncError Values (NEWID(), CONVERT(DATE,GETDATE(),101) , CONVERT(TIME(0),GETDATE()), @Type, @Error,@message);";

                    // The "Log: " prefix marks these rows as log lines, setting them apart from
                    // NewError entries in the same table.
                    cmd.Parameters.Add(new SqlParameter("@Type", $"Log: " + Name));
                    cmd.Parameters.Add(new SqlParameter("@Error", Value.ToString()));
                    cmd.Parameters.Add(new SqlParameter("@message", message));

                    cn.Open();
                    cmd.ExecuteNonQuery();
                    cn.Close();

                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                Console.WriteLine(e.StackTrace);

                DXMessageBox.Show($"{e.Message}", $"Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
