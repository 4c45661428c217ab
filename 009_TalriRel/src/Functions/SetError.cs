/*
 * Writes error and log entries into MBSyncError on the mobile SQL Server connection, with a new
 * GUID and the server's current date and time to the second. The two NewError overloads and
 * NewLogLine differ only in how they fill the type and error columns. If writing the entry itself
 * fails, the failure is printed to the console and offered to ShowErrorBox, and it is not rethrown
 * to the caller.
 */
using TalriRel.Connections;
using System;
using System.Data.SqlClient;
using System.Windows;

namespace TalriRel.Functions
{
    public class SetError
    {
        /// <summary>
        /// Chosen when the error argument is a string; Type is stored exactly as given, with no
        /// prefix.
        /// </summary>
        public static void NewError(string Type, string Error, string message)
        {
            try
            {
                using (SqlConnection connection = new Connection().MobileConnection())
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = connection;
                    // The insert lists no columns, so the six values must match MBSyncError's
                    // column order.
                    command.CommandText = "Insert Into MBSyncError Values (NEWID(), CONVERT(DATE,GETDATE(),101) , CONVERT(TIME(0),GETDATE()), @Type, @Error,@message);";
                    command.Parameters.Add(new SqlParameter("@Type", Type));
                    command.Parameters.Add(new SqlParameter("@Error", Error));
                    command.Parameters.Add(new SqlParameter("@message", message));
                    connection.Open();
                    command.ExecuteNonQuery();
                    connection.Close();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Console.WriteLine(ex.StackTrace);
                ShowErrorBox(ex);
            }
        }
        /// <summary>
        /// Chosen for non-string errors such as exceptions; Type gets the "Error: " prefix and the
        /// error is stored via ToString, so a null error throws inside the try and ends in the
        /// catch.
        /// </summary>
        public static void NewError(string Type, object Error, string message)
        {
            try
            {
                using (SqlConnection connection = new Connection().MobileConnection())
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = connection;
                    command.CommandText = "Insert Into MBSyncError Values (NEWID(), CONVERT(DATE,GETDATE(),101) , CONVERT(TIME(0),GETDATE()), @Type, @Error,@message);";
                    command.Parameters.Add(new SqlParameter("@Type", "Error: " + Type));
                    command.Parameters.Add(new SqlParameter("@Error", Error.ToString()));
                    command.Parameters.Add(new SqlParameter("@message", message));
                    connection.Open();
                    command.ExecuteNonQuery();
                    connection.Close();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Console.WriteLine(ex.StackTrace);
                ShowErrorBox(ex);
            }
        }
        /// <summary>
        /// Same row shape as the error overloads, but Type gets the "Log: " prefix so log lines can
        /// be told apart from errors in the shared table.
        /// </summary>
        public static void NewLogLine(string Name, object Value, string message)
        {
            try
            {
                using (SqlConnection connection = new Connection().MobileConnection())
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = connection;

                    command.CommandText = "Insert Into MBSyncError Values (NEWID(), CONVERT(DATE,GETDATE(),101) , CONVERT(TIME(0),GETDATE()), @Type, @Error,@message);";
                    command.Parameters.Add(new SqlParameter("@Type", "Log: " + Name));
                    command.Parameters.Add(new SqlParameter("@Error", Value.ToString()));
                    command.Parameters.Add(new SqlParameter("@message", message));
                    connection.Open();
                    command.ExecuteNonQuery();
                    connection.Close();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Console.WriteLine(ex.StackTrace);
                ShowErrorBox(ex);
            }
        }

        /// <summary>
        /// The modal box needs WPF, which a host without it (the service under Mono) cannot load: there the
        /// failure stays on the console only, instead of ending the calling job.
        /// </summary>
        private static void ShowErrorBox(Exception ex)
        {
            try
            {
                ShowWpfBox(ex);
            }
            catch (System.IO.FileNotFoundException)
            {
            }
        }

        /// <summary>
        /// Keeping MessageBox in its own method that is never inlined means the WPF assembly is
        /// only loaded when this method is compiled, so a missing assembly surfaces at the call
        /// inside ShowErrorBox, where it is caught.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ShowWpfBox(Exception ex)
        {
            MessageBox.Show(ex.ToString(), "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
        }
    }
}
