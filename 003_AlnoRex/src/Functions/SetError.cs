/*
 * Records errors and log lines. Both NewError overloads send a type, error text and message
 * through RestRequests.SetMobileError, and because they are async void, callers cannot await them.
 * NewLogLine instead writes straight to MBSyncError over a MobileConnection and prefixes the type
 * with 'Log: '. If reporting fails, the exception is printed and shown in an error message box
 * rather than rethrown.
 */
using System;
using System.Data.SqlClient;
using DevExpress.Xpf.Core;
using System.Windows;
using AlnoRex.Connections;

namespace AlnoRex.Functions
{
    public class SetError
    {
        public static async void NewError(string Type, string Error, string message)
        {
            try
            {
                var request = new RestRequests();
                int result = await request.SetMobileError(Type, Error, message);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Console.WriteLine(ex.StackTrace);
                DXMessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Error is converted with ToString, so passing an exception records its type, message and
        /// stack trace. A null Error throws inside the try block and ends in the message box.
        /// </summary>
        public static async void NewError(string Type, object Error, string message)
        {
            try
            {
                var request = new RestRequests();
                int result = await request.SetMobileError(Type, Error.ToString(), message);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Console.WriteLine(ex.StackTrace);
                DXMessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }


        /// <summary>
        /// Runs synchronously on the caller's thread, unlike the NewError overloads.
        /// </summary>
        public static void NewLogLine(string Name, object Value, string message)
        {
            try
            {
                // If MobileConnection returns null, the using block still runs, and con.Open
                // throws into the catch block.
                using (SqlConnection con = new Connection().MobileConnection())
                {
                    SqlCommand cmd = new SqlCommand
                    {
                        Connection = con
                    };
                    // No column list is given, so values fill the table's columns in order: a new
                    // GUID, today's date, the current time to the second, then the three
                    // parameters.
                    cmd.CommandText += @"Insert Into MBSyncError Values (NEWID(), CONVERT(DATE,GETDATE(),101) , CONVERT(TIME(0),GETDATE()), @Type, @Error,@message);";

                    cmd.Parameters.Add(new SqlParameter("@Type", "Log: " + Name));
                    cmd.Parameters.Add(new SqlParameter("@Error", Value.ToString()));
                    cmd.Parameters.Add(new SqlParameter("@message", message));

                    con.Open();
                    cmd.ExecuteNonQuery();
                    con.Close();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Console.WriteLine(ex.StackTrace);
                DXMessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

    }
}
