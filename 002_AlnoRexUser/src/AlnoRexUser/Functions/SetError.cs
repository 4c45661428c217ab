/*
 * Records errors and log lines. NewError passes the type, error text and message to
 * RestRequests.SetMobileError. NewLogLine inserts a row directly into MBSyncError over the
 * connection from Connection().MobileConnection(). When reporting itself fails, the failure is
 * written to the console and shown in a DevExpress message box rather than rethrown.
 */
using AlnoRexUser.Connections;
using System;
using System.Windows;

namespace AlnoRexUser.Functions
{
    public class SetError
    {
        /// <summary>
        /// async void: callers cannot await it, and control returns to them at the first await. A
        /// failure in SetMobileError is caught here later and shown in a message box. The returned
        /// int is not used.
        /// </summary>
        public static async void NewError(string Type, string Error, string message)
        {
            try
            {
                RestRequests request = new RestRequests();
                int Test = await request.SetMobileError(Type, Error, message);
            }

            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Console.WriteLine(ex.StackTrace);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);

            }


        }

        /// <summary>
        /// Converts Error with ToString(), which for an Exception includes its type, message and
        /// stack trace. A null Error throws inside the try and ends in the message box.
        /// </summary>
        public static async void NewError(string Type, object Error, string message)
        {
            try
            {
                RestRequests request = new RestRequests();
                int Test = await request.SetMobileError(Type, Error.ToString(), message);
            }

            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Console.WriteLine(ex.StackTrace);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);

            }


        }
        public static void NewLogLine(string Name, object Value, string message)
        {
            try
            {
                // The using block disposes the connection even when ExecuteNonQuery throws.
                using (var Con = new Connection().MobileConnection())
                {
                    System.Data.SqlClient.SqlCommand Cmd = new System.Data.SqlClient.SqlCommand();
                    Cmd.Connection = Con;

                    // The INSERT has no column list, so the values must match the order and count
                    // of MBSyncError's columns. The row gets a new GUID, today's date and the
                    // current time cut to whole seconds by TIME(0), followed by the three
                    // parameters.
                    Cmd.CommandText = @"Insert Into MBSyncError Values (NEWID(), CONVERT(DATE,GETDATE(),101) , CONVERT(TIME(0),GETDATE()), @Type, @Error,@message);";
                    // The type is stored with a "Log: " prefix in front of Name.
                    Cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Type", "Log: " + Name));
                    // A null Value throws NullReferenceException here, and the catch shows it in a
                    // message box.
                    Cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Error", Value.ToString()));
                    Cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@message", message));
                    Con.Open();
                    Cmd.ExecuteNonQuery();
                    Con.Close();
                }



            }

            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Console.WriteLine(ex.StackTrace);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }
    }
}
