using System;
using System.Data;
using System.Data.SqlClient;
using TalriRel.Connections;

namespace TalriRel.Functions
{
    /// <summary>
    /// Lookups shared by the sync jobs of every back office.
    /// </summary>
    public static class CommonFunctions
    {
        /// <summary>
        /// The mobile-side twin of getBOID: the mobile ID of the row of Table whose BOID is the given back-office
        /// id. A missing row, or a failed query (logged), gives DBNull, so the result can go straight into a
        /// SqlParameter.
        /// </summary>
        public static object getMOBID(string Table, object BOID)
        {
            try
            {
                using (SqlConnection MobileConnection = new Connection().MobileConnection())
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = MobileConnection;
                    cmd.CommandText = "Select ID From [" + Table.Replace("]", "]]") + "] Where BOID=@BOID;";
                    cmd.Parameters.Add(new SqlParameter("@BOID", BOID ?? DBNull.Value));
                    MobileConnection.Open();
                    object result = cmd.ExecuteScalar();
                    MobileConnection.Close();
                    return result ?? DBNull.Value;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                SetError.NewError("getMOBID", ex, ex.Message + " Table:" + Table + " BOID:" + BOID);
                return DBNull.Value;
            }
        }

        /// <summary>
        /// Value1 of the MBDEVGENSETTINGS row named key, from a table read with "select * from MBDEVGENSETTINGS";
        /// null when no row has that name.
        /// </summary>
        public static string GetSettingValue(DataTable Settings, string key)
        {
            foreach (DataRow row in Settings.Rows)
            {
                if (string.Equals(row["Name"]?.ToString(), key, StringComparison.OrdinalIgnoreCase))
                    return row["Value1"] == DBNull.Value ? null : row["Value1"].ToString();
            }
            return null;
        }

        /// <summary>
        /// Runs the command as a stored procedure; a command given without a connection runs on the mobile
        /// database. Returns the rows affected.
        /// </summary>
        public static int ExecuteStoreProcedure(this SqlCommand command)
        {
            bool ownConnection = command.Connection == null;
            if (ownConnection)
                command.Connection = new Connection().MobileConnection();
            try
            {
                command.CommandType = CommandType.StoredProcedure;
                if (command.Connection.State != ConnectionState.Open)
                    command.Connection.Open();
                return command.ExecuteNonQuery();
            }
            finally
            {
                if (ownConnection)
                    command.Connection.Dispose();
            }
        }
    }
}
