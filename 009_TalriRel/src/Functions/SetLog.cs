/*
 * Writes rows into MBSyncError exactly as SetError does: the same insert, with a prefix of "Error:
 * " or "Log: " or none on the type column. The only difference is on failure: a write failure is
 * printed to the console and nothing else, with no message box. This suits callers that must never
 * block or show a window.
 */
using System;
using System.Data.SqlClient;
using TalriRel.Connections;

namespace TalriRel.Functions
{
    public class SetLog
    {
        /// <summary>
        /// A string error picks this overload, and Type is stored unchanged.
        /// </summary>
        public static void NewError(string Type, string Error, string message)
        {
            try
            {
                using (SqlConnection connection = new Connection().MobileConnection())
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = connection;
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
            }
        }
        /// <summary>
        /// A non-string error picks this overload; a null error makes ToString throw, which is
        /// caught and printed like a database failure.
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
            }
        }
        /// <summary>
        /// Inserts six values, with an empty message, into the same table that the other methods
        /// fill with six.
        /// </summary>
        public static void NewLogLine(string Name, object Value)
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
                    // The message column receives an empty string, not NULL.
                    command.Parameters.Add(new SqlParameter("@message", string.Empty));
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
